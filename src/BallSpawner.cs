/*
 * Spawns each level's bubbles, one every half second, at random x along the top. GetLevelData
 * builds the level's prefab list from AllData's per-colour counts and shuffles it, and Update
 * spawns that list in order. Once every entry is spawned and no Bubble-tagged object remains, the
 * next level's list is loaded. LEVELNUMBER is public and static, so it keeps its value across
 * enables.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallSpawner : MonoBehaviour {

    [SerializeField]
    private GameObject[]     mBallPrefabs;
    private float            mTimer;
    private float            mSpawnTime = 0.5f;
    public static int        LEVELNUMBER;
    private List<GameObject> mLevelBubbles = new List<GameObject>();
    private int              mSpawnedBubbles;
    private bool             mReachedLastLevel;

    void OnEnable () {
        
        // Re-enabling restarts the current LEVELNUMBER's list from its first bubble.
        mReachedLastLevel = false;

        GetLevelData();
    }
	
	void Update () {

        mTimer += Time.deltaTime;

        if( LevelComplete() ) {

            IncrementLevel();
        }

        if( mSpawnedBubbles < mLevelBubbles.Count && mTimer >= mSpawnTime ) {

            SpawnBall();
            mTimer = 0;

        }

	}

    bool LevelComplete() {

        return ( mSpawnedBubbles == mLevelBubbles.Count ) && ( GameObject.FindGameObjectsWithTag( "Bubble" ).Length == 0 );

    }

    void IncrementLevel() {

        if( LEVELNUMBER == ( AllData.StaticData.LEVELS.Length - 1) ) {

            mReachedLastLevel = true;
        }

        if( mReachedLastLevel ) {

            // After the final level, levels are drawn at random from 30 up to one below the last
            // index, because the int form of Random.Range excludes its max. A draw of 44 is
            // repeated.
            LEVELNUMBER = UnityEngine.Random.Range( 30, (AllData.StaticData.LEVELS.Length - 1) );

            while( LEVELNUMBER == 44 ) {

                LEVELNUMBER = UnityEngine.Random.Range( 30, (AllData.StaticData.LEVELS.Length - 1) );
                
            }

        } else {

            ++LEVELNUMBER;
        }

        GetLevelData();

    }

    void GetLevelData() {

        mLevelBubbles.Clear();
        mSpawnedBubbles = 0;

        AllData.Level level = AllData.StaticData.LEVELS[LEVELNUMBER];

        int redCount = level.RedBalls();
        int orangeCount = level.OrangeBalls();
        int greenCount = level.GreenBalls();
        int blueCount = level.BlueBalls();
        int purpleCount = level.PurpleBalls();
        int yellowCount = level.YellowBalls();
        int coinCount = level.CoinBalls();

        // mBallPrefabs slots 0 to 6 hold red, orange, green, blue, purple, yellow and coin, added
        // in that order before the shuffle.
        for( int i = 0; i < redCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[0] );
        }
        
        for( int i = 0; i < orangeCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[1] );
        }

        for( int i = 0; i < greenCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[2] );
        }

        for( int i = 0; i < blueCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[3] );
        }

        for( int i = 0; i < purpleCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[4] );
        }

        for( int i = 0; i < yellowCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[5] );
        }

        for( int i = 0; i < coinCount; ++i ) {

            mLevelBubbles.Add( mBallPrefabs[6] );
        }

        ShuffleList();
    }

    void SpawnBall() {

        GameObject ball = mLevelBubbles[mSpawnedBubbles];

        // Collider radius times x scale gives the world radius r, so x spans 0.5+r to 5.125-r. For
        // r 0.5 that is 1 to 4.625, and y 11 is above the top collider.
        float ballHalfRadius = ball.GetComponent<CircleCollider2D>().radius * ball.transform.localScale.x;

        Vector2 spawnPos = new Vector2( UnityEngine.Random.Range(
            ( 0.5f + ballHalfRadius ),
            ( 5.125f - ballHalfRadius ) ),
            11
        );

        GameObject spawnedBall = Instantiate( ball, spawnPos, Quaternion.identity );

        spawnedBall.GetComponent<BallMovement>().RemoveAllForces();

        // A random strength from -1500 to 1500 along left sends the bubble either way.
        spawnedBall.GetComponent<BallMovement>().AddForce( Vector2.left, UnityEngine.Random.Range( -1500f, 1500f ) );

        ++mSpawnedBubbles;
    }

    /// <summary>
    /// Fisher–Yates shuffle: working back from the end, each slot n swaps with a random index from
    /// 0 to n.
    /// </summary>
    void ShuffleList() {

        int n = mLevelBubbles.Count;

        System.Random random = new System.Random();

        while( n > 1 ) {

            --n;
            int k = random.Next( n + 1 );

            GameObject value = mLevelBubbles[k];
            mLevelBubbles[k] = mLevelBubbles[n];
            mLevelBubbles[n] = value;
        }
    }

}
