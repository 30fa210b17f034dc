/*
 * Holds the game's fixed tables: how many balls of each kind every level contains, and the arrow
 * speed upgrade prices with their matching speeds. A StaticData component fills LEVELS in Start
 * and only then sets StaticDataLoaded, so other code can poll that flag before indexing LEVELS,
 * which is null until then. Level is a read-only record of seven counts exposed through getter
 * methods. The two arrow arrays are parallel: the same index pairs a price with a speed.
 */
using UnityEngine;

namespace AllData
{
    /// <summary>
    /// Seven ball counts fixed at construction; there are no setters, so a Level never changes
    /// after it is built.
    /// </summary>
    public class Level
    {
        private int redBalls, orangeBalls, greenBalls, blueBalls, purpleBalls, yellowBalls, coinBalls;

        /// <summary>
        /// Argument order is red, orange, green, blue, purple, yellow, coin, and every LEVELS row
        /// below follows it; for example (2, 1, 0, 0, 0, 0, 0) at index 1 means two red balls and
        /// one orange ball.
        /// </summary>
        public Level(int red, int orange, int green, int blue, int purple, int yellow, int coin)
        {
            redBalls = red;
            orangeBalls = orange;
            greenBalls = green;
            blueBalls = blue;
            purpleBalls = purple;
            yellowBalls = yellow;
            coinBalls = coin;
        }

        public int RedBalls() { return redBalls; }
        public int OrangeBalls() { return orangeBalls; }
        public int GreenBalls() { return greenBalls; }
        public int BlueBalls() { return blueBalls; }      
        public int PurpleBalls() { return purpleBalls; }
        public int YellowBalls() { return yellowBalls; }
        public int CoinBalls() { return coinBalls; }

    }

    public class StaticData : MonoBehaviour
    {
        /// <summary>
        /// Set to true only after SetLevels has filled all 53 entries, so readers can check it
        /// before touching LEVELS.
        /// </summary>
        public static bool StaticDataLoaded = false;
        public static Level[] LEVELS;
        /// <summary>
        /// Seven prices line up with the seven speeds below, so valid stage indexes are 0 to 6;
        /// DataStorage.ARROW_SPEED_STAGE starts at 0, which pairs price 0 with speed 5, and stage 3
        /// costs 200 for speed 11.
        /// </summary>
        public static int[] ARROW_SPEED_PRICES = new int[] { 0, 20, 70, 200, 400, 800, 1500 };
        public static int[] ARROW_SPEED_VALUES = new int[] { 5, 7, 9, 11, 13, 15, 17 };

        /// <summary>
        /// Runs once when the component first becomes active; LEVELS stays null before this, so
        /// StaticDataLoaded is raised last.
        /// </summary>
        void Start()
        {
            SetLevels();
            StaticDataLoaded = true;
        }

        void SetLevels()
        {
            // Indexes 0 to 52, and every slot is assigned below, so no entry is null; LEVELS[13],
            // for instance, holds four red, two orange, one green, one blue and one coin ball,
            // nine in all.
            LEVELS = new Level[53];
            LEVELS[0] = new Level(2, 0, 0, 0, 0, 0, 0);
            LEVELS[1] = new Level(2, 1, 0, 0, 0, 0, 0);
            LEVELS[2] = new Level(2, 2, 0, 0, 0, 0, 1);
            LEVELS[3] = new Level(4, 2, 0, 0, 0, 0, 1);
            LEVELS[4] = new Level(0, 3, 0, 0, 0, 0, 0);
            LEVELS[5] = new Level(1, 3, 0, 0, 0, 0, 0);
            LEVELS[6] = new Level(0, 0, 1, 0, 0, 0, 0);
            LEVELS[7] = new Level(0, 0, 2, 0, 0, 0, 0);
            LEVELS[8] = new Level(3, 0, 2, 0, 0, 0, 0);
            LEVELS[9] = new Level(0, 1, 0, 1, 0, 0, 0);
            LEVELS[10] = new Level(2, 2, 2, 0, 0, 0, 0);
            LEVELS[11] = new Level(3, 1, 0, 1, 0, 0, 0);
            LEVELS[12] = new Level(1, 3, 0, 1, 0, 0, 0);
            LEVELS[13] = new Level(4, 2, 1, 1, 0, 0, 1);
            LEVELS[14] = new Level(0, 1, 0, 2, 0, 0, 0);
            LEVELS[15] = new Level(0, 0, 0, 0, 1, 0, 0);
            LEVELS[16] = new Level(2, 0, 0, 0, 1, 0, 0);
            LEVELS[17] = new Level(18, 0, 0, 0, 0, 0, 1);
            LEVELS[18] = new Level(2, 1, 2, 1, 0, 0, 0);
            LEVELS[19] = new Level(0, 8, 0, 0, 0, 0, 0);
            LEVELS[20] = new Level(5, 5, 1, 0, 0, 0, 0);
            LEVELS[21] = new Level(0, 0, 5, 0, 0, 0, 1);
            LEVELS[22] = new Level(1, 0, 1, 2, 0, 0, 0);
            LEVELS[23] = new Level(0, 1, 0, 0, 1, 0, 0);
            LEVELS[24] = new Level(0, 0, 0, 3, 0, 0, 1);
            LEVELS[25] = new Level(0, 0, 3, 2, 0, 0, 0);
            LEVELS[26] = new Level(0, 0, 0, 1, 1, 0, 0);
            LEVELS[27] = new Level(0, 12, 0, 0, 0, 0, 0);
            LEVELS[28] = new Level(0, 0, 5, 0, 0, 0, 1);
            LEVELS[29] = new Level(0, 2, 0, 3, 0, 0, 0);
            LEVELS[30] = new Level(10, 10, 0, 0, 0, 0, 1);
            LEVELS[31] = new Level(0, 0, 0, 0, 2, 0, 0);
            LEVELS[32] = new Level(2, 2, 2, 2, 0, 0, 1);
            LEVELS[33] = new Level(0, 1, 1, 1, 1, 0, 1);
            LEVELS[34] = new Level(0, 0, 6, 0, 0, 0, 1);
            LEVELS[35] = new Level(0, 18, 0, 0, 0, 0, 0);
            LEVELS[36] = new Level(10, 0, 5, 0, 0, 0, 1);
            LEVELS[37] = new Level(0, 0, 2, 0, 2, 0, 0);
            LEVELS[38] = new Level(30, 0, 0, 0, 0, 0, 1);
            LEVELS[39] = new Level(1, 2, 3, 2, 0, 0, 0);
            LEVELS[40] = new Level(0, 2, 0, 0, 2, 0, 1);
            LEVELS[41] = new Level(4, 4, 2, 2, 0, 0, 1);
            LEVELS[42] = new Level(3, 3, 0, 0, 2, 0, 1);
            LEVELS[43] = new Level(0, 3, 2, 3, 0, 0, 1);
            LEVELS[44] = new Level(3, 0, 0, 0, 0, 0, 10);
            LEVELS[45] = new Level(0, 0, 0, 0, 0, 1, 0);
            LEVELS[46] = new Level(0, 0, 0, 4, 0, 0, 1);
            LEVELS[47] = new Level(0, 0, 8, 0, 0, 0, 0);
            LEVELS[48] = new Level(0, 0, 0, 0, 3, 0, 2);
            LEVELS[49] = new Level(0, 0, 0, 3, 0, 1, 0);
            LEVELS[50] = new Level(0, 5, 0, 0, 2, 0, 2);
            LEVELS[51] = new Level(0, 0, 0, 0, 0, 2, 1);
            LEVELS[52] = new Level(0, 0, 4, 3, 0, 0, 2);
        }
    }
}
