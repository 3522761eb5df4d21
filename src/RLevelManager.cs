/*
 * Generates the run of platforms ahead of the player by spawning pooled prefabs by name and
 * placing each one relative to where the previous one ended, with spacing, scale and variety tuned
 * by the stored highscore and a running piece index. Start registers every platform prefab name
 * with the object manager. Reset puts the placement cursor at m_rootStart, picks a chunk with
 * ChangeChunkZoned and spawns a first batch. The default path, InstantiateLevel into
 * InstantiateLevelChunks, takes one RCHUNKOBSTACLE at a time from the current chunk, spawns its
 * prefab with GetObstacleObject and positions it with SetupObstacle, which also moves the cursor
 * on for the next piece. The patterned, controlled-random and full-random generators share the
 * same cursor, counters, cache list and palette, so only one of them should drive a run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Meant to sit on a single scene object. Awake publishes it through instance, and other scripts
/// reach the generator state through that field.
/// </summary>
public class RLevelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If more than one instance wakes, the last one to do so is the one stored here.
    /// </summary>
    public static RLevelManager instance;

    /// <summary>
    /// Each entry supplies one pool name per difficulty through GetDifficulty. Callers index this
    /// list with (int)type - 1, so element 0 must match the enum value 1 of
    /// RPLATFORM_TYPE.
    /// </summary>
    public List<RPLATFORM> m_listPlatform;
    /// <summary>
    /// Read modulo its count by the controlled-random and full-random generators, so the sequence
    /// repeats. In the controlled-random path the codes 10, 12 and 20 are expanded into random
    /// picks.
    /// </summary>
    public List<int> m_listDifficulty;
    /// <summary>
    /// Indexed directly by m_currentIndex with no wrap, so it needs an entry for every piece that
    /// the controlled-random generator places in its middle height band. The codes are 99 for a
    /// random band, -1 for down, 0 for mid and 1 for up.
    /// </summary>
    public List<int> m_listHeightType;
    /// <summary>
    /// The easy, medium and hard lists are used by ChangeChunk for difficulties 0, 1 and 2.
    /// </summary>
    public List<RCHUNK> m_listPlatformChunkEasy;
    public List<RCHUNK> m_listPlatformChunkMedium;
    public List<RCHUNK> m_listPlatformChunkHard;
    /// <summary>
    /// ChangeChunk's weighted case indexes this list directly with 0 to 5, so it needs at least six
    /// entries.
    /// </summary>
    public List<RCHUNK> m_listPlatformChunkFullRandom;
    public List<RCHUNK> m_listPlatformChunkFullZoned;
    /// <summary>
    /// The five combination lists are the chunk sources for ChangeChunkZoned's zones 0 to 4, in the
    /// order pole, box, curve, gap, rotate. Each list must be non-empty wherever its zone can be
    /// reached.
    /// </summary>
    public List<RCHUNK> m_listPlatformChunkPoleCombinations;
    public List<RCHUNK> m_listPlatformChunkBoxCombinations;
    public List<RCHUNK> m_listPlatformChunkGapCombinations;
    public List<RCHUNK> m_listPlatformChunkCurveCombinations;
    public List<RCHUNK> m_listPlatformChunkRotateCombinations;
    /// <summary>
    /// Indexed by the raw enum value of the obstacle type. m_listPlatform uses that value minus
    /// one, so the two lists are offset by one slot.
    /// </summary>
    public List<ROBSTACLEPOSITIONTUNING> m_listPlatformTuning;
    /// <summary>
    /// Pattern groups. Each holds patterns, and each pattern is a sequence of RPLATFORM_TYPE values
    /// walked by GetPattern or GetPatternZoned.
    /// </summary>
    public List<RPLATFORM_PATTERN_GROUP> m_listPlatformPattern;
    public List<RPLATFORM_PATTERN_GROUP> m_listPlatformPatternZoned;

    public OLabel m_labelLevel;
    public OTuneMgr m_scriptTuneMgr;

    /// <summary>
    /// Count of pieces placed since Reset. It drives zone selection, the difficulty ramps, level
    /// labels and the highscore flag, and every generator increments it once per main piece.
    /// </summary>
    private int m_currentIndex;
    /// <summary>
    /// A second counter, advanced only by the patterned and full-random generators. It sets the
    /// color band, the diagonal toggling and the best-score marker in those paths.
    /// </summary>
    private int m_currentPoleNumber;
    /// <summary>
    /// Placement cursor in world units. Each generator places a piece at or near it and then moves
    /// it by that piece's offsets.
    /// </summary>
    private float m_currentWidth;
    private float m_currentHeight;
    /// <summary>
    /// Per-height-band offset tables for the older generators. They are indexed by difficulty plus
    /// a row offset (0, 3, 9, 12, 15, 21 for the platform types), so each type takes a block of
    /// rows.
    /// </summary>
    public List<ROBSTACLE> m_listSuperUp;
    public List<ROBSTACLE> m_listUp;
    public List<ROBSTACLE> m_listMid;
    public List<ROBSTACLE> m_listDown;
    public List<ROBSTACLE> m_listSuperDown;
    public List<ROBSTACLE> m_listRotate;

    /// <summary>
    /// Palette for landing poles. Every lookup except ColorPlatformChunk(platform, index) wraps
    /// with modulo, so the list must not be empty.
    /// </summary>
    public List<Color> m_listPlatformColors;
    public Color m_colorRisky;
    public Color m_colorNormal;

    /// <summary>
    /// Sequence lists walked in order by GetObstacleDifficulty, GetObstacleSize and
    /// GetObstacleDistance. Each private index is that list's read cursor.
    /// </summary>
    public List<int> m_listObstacleDifficulty;
    private int m_currentObstacleDifficulty;

    public List<int> m_listObstacleSize;
    private int m_currentObstacleSize;

    public List<int> m_listObstacleDistance;
    private int m_currentObstacleDistance;

    /// <summary>
    /// Every main piece the generators place is appended here. The window logic at the top of each
    /// generator deactivates older entries by position in this list.
    /// </summary>
    public List<GameObject> m_listPlatformCache;
    private int m_currentCacheIndex;

    public GameObject m_rootStart;

    /// <summary>
    /// While true, ChangeChunk ignores its argument and always takes the weighted full-random case.
    /// </summary>
    bool m_isFullRandom = true;

    /// <summary>
    /// Number of pieces per zone step in ChangeChunkZoned. It is also the period at which
    /// InstantiateLevelChunks forces a new chunk once the index has passed the highscore.
    /// </summary>
    float poleNumberSwitch = 5;

    int m_previousDifficulty = -1;

    /// <summary>
    /// Used only when enableLevelDesignHack is set. It cycles the prefab difficulty through 0, 1
    /// and 2 in the patterned generator.
    /// </summary>
    int indexLevelType;
    bool enableLevelDesignHack;

    /// <summary>
    /// Piece index after which the patterned generator's up-band picks use difficulty row 1.
    /// </summary>
    int diagonalsChangeValue = 9;
    int diagonalsChangeValueHard = 19;
    int tutorialLevelsValue = 3;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Advanced by 3 each time the level-design cycle wraps. It is only logged.
    /// </summary>
    int indexLevel = 2;

    // Use this for initialization
    void Start()
    {
        foreach (RPLATFORM platformType in m_listPlatform)
        {
            foreach (GameObject platform in platformType.m_listDifficulty)
            {
                // Twenty objects per prefab name, parented to this manager's object.
                Singleton<OObjectMgr>.Instance.AddNewObject(platform.name, 20, this.gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Reset()
    {
        // The first piece is placed at the start root. After that the cursor only moves forward
        // from there.
        m_currentWidth = m_rootStart.transform.position.x;
        m_currentHeight = m_rootStart.transform.position.y;
        m_currentCacheIndex = 0;
        if (RCharacter.instance.m_scriptTunerPopup.m_isPlayModeFixed == 1)
        {
            m_currentIndex = 0;
        }
        else
        {
            m_currentIndex = UnityEngine.Random.Range(0, m_listDifficulty.Count);
        }
        // The three obstacle sequences start at random offsets, so runs do not all begin at the
        // same point in each sequence.
        m_currentObstacleDifficulty = UnityEngine.Random.Range(0, m_listObstacleDifficulty.Count);
        m_currentObstacleSize = UnityEngine.Random.Range(0, m_listObstacleSize.Count);
        m_currentObstacleDistance = UnityEngine.Random.Range(0, m_listObstacleDistance.Count);
        m_currentPoleNumber = 0;
        m_currentIndex = 0;

        int highscore = OG.Datastore.db.highscore;

        // The curve and diagonal flags and the cache list are cleared so the new run's window
        // arithmetic starts from an empty list.
        m_isCurve = false;
        m_listPlatformCache.Clear();
        isDiagonals = false;

        // A chunk must be chosen before spawning because GetObstacleData reads m_currentChunk
        // straight away.
        ChangeChunkZoned();
        // Ten pieces fit within InstantiateLevelChunks' limit of at most 15 per call.
        InstantiateLevel(10);
    }

    /// <summary>
    /// Only the chunk generator is reached through here. The patterned, controlled-random and
    /// full-random generators have to be called directly.
    /// </summary>
    public void InstantiateLevel(int count)
    {
        InstantiateLevelChunks(count);
    }

    /// <summary>
    /// Uses the index as given, with no wrap, so it must be below the palette count.
    /// </summary>
    public void ColorPlatformChunk(RPlatformChunk platform, int index)
    {
        platform.m_rendererLandingPole.color = m_listPlatformColors[index];
        if (platform.m_rendererLandingPole2)
            platform.m_rendererLandingPole2.color = m_listPlatformColors[index];
    }

    /// <summary>
    /// The color changes every 10 pieces and wraps around the palette. For example, index 25 gives
    /// band 2, which with a 2-color palette is color 0.
    /// </summary>
    public void ColorPlatformChunk(RPlatformChunk platform)
    {
        platform.m_rendererLandingPole.color = m_listPlatformColors[(m_currentIndex / 10) % m_listPlatformColors.Count];
        if (platform.m_rendererLandingPole2)
            platform.m_rendererLandingPole2.color = m_listPlatformColors[(m_currentIndex / 10) % m_listPlatformColors.Count];
    }

    /// <summary>
    /// SetupObstacle passes the obstacle type's enum value, so every obstacle of one type gets the
    /// same color. The modulo keeps larger values in range.
    /// </summary>
    public void ColorPlatformChunkPerObstacle(RPlatformChunk platform, int index)
    {
        platform.m_rendererLandingPole.color = m_listPlatformColors[index % m_listPlatformColors.Count];
        if (platform.m_rendererLandingPole2)
            platform.m_rendererLandingPole2.color = m_listPlatformColors[index % m_listPlatformColors.Count];
    }

    /// <summary>
    /// Maps the index to a tier with strict thresholds. For example 10 gives 0, 11 to 20 give 1, 21
    /// to 30 give 2, and 31 or more gives 3.
    /// </summary>
    public int GetChunkDifficulty()
    {
        if (this.m_currentIndex > 30)
        {
            Debug.LogError("HardNum");
            return 3;
        }
        else if (this.m_currentIndex > 20)
        {
            Debug.LogError("HardNum");
            return 2;
        }
        else if (this.m_currentIndex > 10)
        {
            Debug.LogError("HardNum");
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Only the highscore affects the result; the retry term is computed for the log only. The
    /// highscore is clamped to 0..50 and scaled to 0..60, then divided by 60 to get experience in
    /// 0..1. The return value is 5 - floor(exp*5). For example, highscore 0 returns 5, highscore 25
    /// gives exp 0.5, floor(2.5)=2, and returns 3, and highscore 50 or more returns 0.
    /// </summary>
    public int GetRubberBandPole()
    {
        int highscore = OG.Datastore.db.highscore;

        float scoreValue = Mathf.Clamp(highscore, 0, 50) / 50f * 60f;
        float retryValue = Mathf.Clamp(RCharacter.instance.m_currentRetry, 0, 100) / 100f * 40f;


        float totalUserExp = scoreValue / 60f;

        int indexRubberBand =(Mathf.FloorToInt(5 - Mathf.FloorToInt(totalUserExp * 5f)));
        Debug.LogError("User Exp : " + totalUserExp
            + " Rubber Band " + indexRubberBand
            + " Current Index " + m_currentIndex
            + " Part 1 " + scoreValue
            + " Part 2 " + retryValue
            + " Retry " + RCharacter.instance.m_currentRetry
            + " Clamp2 " + (Mathf.Clamp(RCharacter.instance.m_currentRetry, 0, 100) / 100f));

        return indexRubberBand;
    }

    /// <summary>
    /// Chooses the next chunk. While the index is below the stored highscore, the zone is 5, so the
    /// weighted pick is used from the start. Otherwise zone is floor(index/5) clamped to 0..5. With
    /// highscore 0, indices 0 to 4 use pole chunks, 5 to 9 box, 10 to 14 curve, 15 to 19 gap, 20 to
    /// 24 rotate, and from 25 on the weighted pick.
    /// </summary>
    public void ChangeChunkZoned()
    {

        int highscore = OG.Datastore.db.highscore;

        int zone = 0;
        if (m_currentIndex < highscore)
        {
            zone = 5;
        }
        else
        {
            zone = Mathf.Clamp(Mathf.FloorToInt((m_currentIndex / poleNumberSwitch)), 0, 5);
        }

        // Each weight is a base plus 10 times the highscore factor plus 20 times index/200, capped
        // at 20. Features are switched off until the highscore reaches 10, 15, 20 and 25 in turn.
        // Pole never drops below 20, so max is never zero. For example, highscore 12 at index 30
        // gives factors 0.24 and 0.15: pole 25.4 capped to 20, box 15.4, the rest 0. About 56
        // percent of picks are pole and the rest box.
        if (zone >= 5)
        {
            float rubberBandValue = GetRubberBandDifficulty();
            float indexValue = m_currentIndex / 200f;

            float pole = (20 + (10 * rubberBandValue) + (20 * indexValue)) ;

            if (pole >= 20)
            {
                pole = 20;
            }

            float box = 10 + (10 * rubberBandValue) + (20 * indexValue);
            if (box >= 20)
            {
                box = 20;
            }
            if (highscore < 10)
            {
                box = 0;
            }

            float rotate = 5 + (10 * rubberBandValue) + (20 * indexValue);
            if (rotate >= 20)
            {
                rotate = 20;
            }
            if (highscore < 15)
            {
                rotate = 0;
            }

            float gap = 3 + (10 * rubberBandValue) + (20 * indexValue);
            if (gap >= 20)
            {
                gap = 20;
            }
            if (highscore < 20)
            {
                gap = 0;
            }

            float curve = 1 + (10 * rubberBandValue) + (20 * indexValue);
            if (curve >= 20)
            {
                curve = 20;
            }
            if (highscore < 25)
            {
                curve = 0;
            }

            float max = pole + box + rotate + curve + gap;

            // The float Random.Range is inclusive at both ends. The <= tests give each bucket its
            // own upper edge, and anything above pole+box+rotate+gap falls into the curve bucket.
            float random = Random.Range(0, max);

            // The buckets are tested in the order pole, box, rotate, gap, curve. They map to zone
            // numbers 0, 1, 4, 3, 2 so the switch below picks the matching list.
            int chunk = 0;
            if (random <= pole)
            {
                chunk = 0;
            }
            else if (random <= pole + box)
            {
                chunk = 1;
            }
            else if (random <= pole + box + rotate)
            {
                chunk = 4;
            }
            else if (random <= pole + box + rotate + gap)
            {
                chunk = 3;
            }
            else
            {
                chunk = 2;
            }

            zone = chunk;
        }

        switch (zone)
        {
            case 0:
                m_currentChunk = m_listPlatformChunkPoleCombinations[Random.Range(0, m_listPlatformChunkPoleCombinations.Count)];
                break;

            case 1:
                m_currentChunk = m_listPlatformChunkBoxCombinations[Random.Range(0, m_listPlatformChunkBoxCombinations.Count)];
                break;
            case 2:
                m_currentChunk = m_listPlatformChunkCurveCombinations[Random.Range(0, m_listPlatformChunkCurveCombinations.Count)];
                break;

            case 3:
                m_currentChunk = m_listPlatformChunkGapCombinations[Random.Range(0, m_listPlatformChunkGapCombinations.Count)];
                break;

            case 4:
                m_currentChunk = m_listPlatformChunkRotateCombinations[Random.Range(0, m_listPlatformChunkRotateCombinations.Count)];
                break;
        }

        // The new chunk is read from its first obstacle on the next GetObstacleData call.
        m_currentObstacleChunkIndex = 0;
    }

    /// <summary>
    /// An older chunk selector taking a difficulty of 0 to 3. Cases 0 to 2 pick a random chunk from
    /// the easy, medium or hard list, and case 3 picks one of the first six full-random chunks by
    /// weight.
    /// </summary>
    public void ChangeChunk(int difficulty)
    {

        if (m_isFullRandom)
            difficulty = 3;
        switch (difficulty)
        {
            case 0:
                List<RCHUNK> chunkDifficulty = m_listPlatformChunkEasy;
                m_currentChunk = chunkDifficulty[Random.Range(0, m_listPlatformChunkEasy.Count)];
                m_currentObstacleChunkIndex = 0;
                Debug.LogError("Get Chunk");
                break;

            case 1:
                chunkDifficulty = m_listPlatformChunkMedium;
                m_currentObstacleChunkIndex = 0;
                m_currentChunk = chunkDifficulty[Random.Range(0, m_listPlatformChunkMedium.Count)];
                break;

            case 2:
                chunkDifficulty = m_listPlatformChunkHard;
                m_currentObstacleChunkIndex = 0;
                m_currentChunk = chunkDifficulty[Random.Range(0, m_listPlatformChunkHard.Count)];
                break;
            case 3:
                chunkDifficulty = m_listPlatformChunkFullRandom;
                m_currentObstacleChunkIndex = 0;

                // Unlike ChangeChunkZoned, any weight that reaches 20 is set to 0 here rather than
                // capped, so a term drops out once it grows. If every term drops out, max is 0,
                // the roll returns 0, and the first test selects entry 0.
                float rubberBandValue = GetRubberBandDifficulty();
                float indexValue = m_currentIndex / 200f;

                float box = 20 + (20 * rubberBandValue) + (20 * indexValue);
                if (box >= 20)
                {
                    box = 0;
                }

                float rotate = 5 + (20 * rubberBandValue) + (20 * indexValue);
                if (rotate >= 20)
                {
                    rotate = 0;
                }

                float gap = 5 + (20 * rubberBandValue) + (20 * indexValue);
                if (gap >= 20)
                {
                    gap = 0;
                }

                float curve = 5 + (10 * rubberBandValue) + (20 * indexValue);
                if (curve >= 20)
                {
                    curve = 0;
                }

                float baseValue = 1 + (10 * rubberBandValue) + (20 * indexValue);
                if (baseValue >= 20)
                {
                    baseValue = 0;
                }

                float max = box + rotate + gap + baseValue + curve;

                float random = Random.Range(0, max);

                int index = 0;
                if (random <= box)
                {
                    index = 0;
                }
                else if (random <= box + rotate)
                {
                    index = 1;
                }
                else if (random <= box + rotate)
                {
                    index = 2;
                }
                else if (random <= box + rotate + gap)
                {
                    index = 3;
                }
                else if (random <= box + rotate + gap + curve)
                {
                    index = 4;
                }
                else
                {
                    index = 5;
                }

                // The bucket number is used directly as the list position, so the full-random list
                // order has to follow the bucket order.
                m_currentChunk = chunkDifficulty[index];
                break;
        }



    }

    /// <summary>
    /// Returns the current entry and advances. On passing the end, the cursor jumps to a random
    /// entry instead of 0. For example, with 4 entries, reading entry 3 returns it and the next
    /// read starts anywhere from 0 to 3.
    /// </summary>
    public int GetObstacleDistance()
    {
        int difficulty = m_listObstacleDistance[m_currentObstacleDistance];
        m_currentObstacleDistance++;
        if (m_currentObstacleDistance >= m_listObstacleDistance.Count)
        {
            m_currentObstacleDistance = Random.Range(0, m_listObstacleDistance.Count);
        }
        return difficulty;
    }

    /// <summary>
    /// Same read-and-advance scheme as GetObstacleDistance, over the size sequence, again
    /// re-entering at a random position after the end.
    /// </summary>
    public int GetObstacleSize()
    {
        int difficulty = m_listObstacleSize[m_currentObstacleSize];
        m_currentObstacleSize++;
        if (m_currentObstacleSize >= m_listObstacleSize.Count)
        {
            m_currentObstacleSize = Random.Range(0, m_listObstacleSize.Count);
        }
        return difficulty;
    }

    /// <summary>
    /// Returns the current chunk's next obstacle. After the last one it resets the position and
    /// calls ChangeChunkZoned, so the following call already reads from a new chunk. A chunk with
    /// no obstacles would fail on the first read.
    /// </summary>
    public RCHUNKOBSTACLE GetObstacleData()
    {
        RCHUNKOBSTACLE data = m_currentChunk.m_listObstacles[m_currentObstacleChunkIndex];
        m_currentObstacleChunkIndex++;
        if (m_currentObstacleChunkIndex >= m_currentChunk.m_listObstacles.Count)
        {
            m_currentObstacleChunkIndex = 0;
            ChangeChunkZoned();
        }

        return data;
    }

    /// <summary>
    /// A RANDOM type picks any platform entry uniformly. Other types use enum value minus one, so
    /// enum value 1 maps to entry 0. The object is spawned at the cursor x and a fixed height of 3,
    /// and SetupObstacle moves it to its real position.
    /// </summary>
    public GameObject GetObstacleObject(RCHUNKOBSTACLE obstacleData, int difficulty)
    {
        string platformName = string.Empty;
        if (obstacleData.type == RPLATFORM_TYPE.RANDOM)
        {
            platformName = m_listPlatform[Random.Range(0, m_listPlatform.Count)].GetDifficulty(difficulty);
        }
        else
        {
            platformName = m_listPlatform[(int)obstacleData.type - 1].GetDifficulty(difficulty);
        }
        GameObject obstacleObject = Singleton<OObjectMgr>.Instance.Spawn2D(platformName, new Vector2(m_currentWidth, 3f));
        return obstacleObject;
    }

    /// <summary>
    /// The highscore divided by 50, capped at 1. For example, highscore 20 gives 0.4, and 75 or
    /// more gives 1.
    /// </summary>
    public float GetRubberBandDifficulty()
    {
        int highscore = OG.Datastore.db.highscore;

        float rubberBandValue = highscore / 50f;
        if (rubberBandValue >= 1)
        {
            rubberBandValue = 1;
        }
        return rubberBandValue;
    }

    /// <summary>
    /// Places one obstacle at the cursor and sets its rotation, scale, flag, color and gap root. It
    /// then moves the cursor to the piece's end plus a tuned offset, scaled by difficulty, for the
    /// next piece. It assumes the object has an RPlatformChunk with m_rootEnd, and tuning lists
    /// long enough for the chosen distance index.
    /// </summary>
    public void SetupObstacle(RCHUNKOBSTACLE obstacleData, GameObject obstacleObject)
    {
        // Indexed by the raw enum value, one slot later than m_listPlatform.
        ROBSTACLEPOSITIONTUNING tuning = m_listPlatformTuning[(int)obstacleData.type];

        RCHUNKOBSTACLE_ROTATION type = obstacleData.rotationType;
        float rot = 0;
        // With two int arguments Random.Range uses the integer overload with an exclusive upper
        // bound, so the RANDOM case gives whole degrees from -45 to 24.
        switch (type)
        {
            case RCHUNKOBSTACLE_ROTATION.ROT_0:
                rot = 0;
                break;
            case RCHUNKOBSTACLE_ROTATION.ROT_30:
                rot = 30;
                break;

            case RCHUNKOBSTACLE_ROTATION.RANDOM:
                rot = Random.Range(-45, 25);
                break;


            case RCHUNKOBSTACLE_ROTATION.CUSTOM:
                rot = obstacleData.customRotation;
                break;
        }

        RCHUNKOBSTACLE_DISTANCE distanceType = obstacleData.distanceType;
        int distanceIndex = 0;
        // The distance index selects an entry in the tuning lists. The integer ranges give 0 or 1
        // for RANDOM and 1 for CUSTOM. CONTROLLEDRANDOM takes the next value of the difficulty
        // sequence, which must therefore be a valid tuning index.
        switch (distanceType)
        {
            case RCHUNKOBSTACLE_DISTANCE.NEAR:
                distanceIndex = 0;
                break;
            case RCHUNKOBSTACLE_DISTANCE.MED:
                distanceIndex = 1;
                break;
            case RCHUNKOBSTACLE_DISTANCE.FAR:
                distanceIndex = 2;
                break;
            case RCHUNKOBSTACLE_DISTANCE.RANDOM:
                distanceIndex = Random.Range(0, 2);
                break;
            case RCHUNKOBSTACLE_DISTANCE.CUSTOM:
                distanceIndex = Random.Range(1, 2);
                break;
            case RCHUNKOBSTACLE_DISTANCE.CONTROLLEDRANDOM:
                distanceIndex = GetObstacleDifficulty();
                break;
        }

        // Overrides the choice for new players. A highscore below 4 always uses index 1, and a
        // highscore of exactly 4 uses index 0.
        if (OG.Datastore.db.highscore < 4)
        {
            distanceIndex = 1;
        }
        else if (OG.Datastore.db.highscore < 5)
        {
            distanceIndex = 0;
        }

        // Clamped to 0.5, so difficultySwitchValue ranges from 1.3 down to 0.8. For example,
        // index 40 with highscore 25 gives 0.2 + 0.25 = 0.45, and a factor of 0.85.
        float rubberBandValue = m_currentIndex / 200f;

        rubberBandValue += 0.5f * GetRubberBandDifficulty();
        if (rubberBandValue >= 0.5f)
        {
            rubberBandValue = 0.5f;
        }

        float difficultySwitchValue = 1.3f - rubberBandValue;

        RCHUNKOBSTACLE_SIZE scaleType = obstacleData.scaleType;
        Vector3 scale = Vector2.zero;
        int sizeType = 1;
        float multiplier = 0;
        float smallBigObstacleDifficulty = 1;

        // BIG scale lies between 0.95 and 1 whatever the difficulty. The other sizes shrink with
        // the factor. For example, with the factor at 0.85, MEDIUM is 0.765 to 0.85, SMALL is
        // 0.765 and SUPERSMALL is 0.68.
        float difficultyBigValue = 0.95f;
        float difficultyStepBigValue = 0.9f * difficultySwitchValue;
        float difficultyMediumValue = 1 * difficultySwitchValue;
        float difficultySmallValue = 0.8f * difficultySwitchValue;
        float difficultySmallMediumValue = 0.9f * difficultySwitchValue;

        switch (scaleType)
        {
            case RCHUNKOBSTACLE_SIZE.BIG:
                multiplier = Random.Range(smallBigObstacleDifficulty, difficultyBigValue);
                break;

            case RCHUNKOBSTACLE_SIZE.MEDIUM:
                multiplier = Random.Range(difficultyStepBigValue, difficultyMediumValue);
                break;

            case RCHUNKOBSTACLE_SIZE.SMALL:
                multiplier = difficultySmallMediumValue;
                break;

            case RCHUNKOBSTACLE_SIZE.SUPERSMALL:
                multiplier = difficultySmallValue;
                // The integer range 0 to 1 yields 0, so super-small obstacles always take the
                // nearest distance entry.
                distanceIndex = Random.Range(0, 1);
                break;
            case RCHUNKOBSTACLE_SIZE.CONTROLLEDRANDOM:
                // The size sequence codes 3, 2 and 1 select super-small, small and medium. Any
                // other value selects big.
                sizeType = GetObstacleSize();
                if (sizeType == 3)
                {
                    multiplier = difficultySmallValue;
                    distanceIndex = Random.Range(0, 1);
                }
                else if (sizeType == 2)
                {
                    multiplier = difficultySmallMediumValue;
                }
                else if (sizeType == 1)
                {
                    multiplier = Random.Range(difficultyStepBigValue, difficultyMediumValue);
                }
                else
                {
                    multiplier = Random.Range(smallBigObstacleDifficulty, difficultyBigValue);
                }
                break;
            case RCHUNKOBSTACLE_SIZE.RANDOM:
                if (distanceIndex == 0)
                {
                    multiplier = Random.Range(difficultySmallMediumValue, difficultyBigValue);
                }
                else
                {
                    multiplier = Random.Range(difficultySmallMediumValue, difficultyBigValue);
                }
                break;

            // The scale is taken as authored, with no difficulty factor applied.
            case RCHUNKOBSTACLE_SIZE.CUSTOM:
                multiplier = obstacleData.customScale;
                break;
        }

        scale = new Vector3(multiplier, multiplier, multiplier);




        // Chooses the offset to the next piece from the height band's base entry and its random
        // corner, at the chosen distance index. RANDOM gives each band a 25 percent chance from
        // the 0 to 99 roll. CONTROLLEDRANDOM maps the distance sequence value 0 to up, 1 to mid, 2
        // to down and anything else to super-down.
        RCHUNKOBSTACLE_HEIGHT heightType = obstacleData.heightType;

        Vector2 position = Vector2.zero;
        int distanceCount = 0;
        string listType = string.Empty;

        switch (heightType)
        {
            case RCHUNKOBSTACLE_HEIGHT.HIGH:
                position = tuning.m_listUp[distanceIndex];
                // Each height band pairs a base offset with a "Random" corner. The chosen offset
                // is uniform inside that rectangle. The distanceIndex value must index both lists.
                position = new Vector2(Random.Range(position.x, tuning.m_listUpRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listUpRandom[distanceIndex].y));
                listType = "m_listUp";
                break;

            case RCHUNKOBSTACLE_HEIGHT.MID:
                position = tuning.m_listMid[distanceIndex];
                position = new Vector2(Random.Range(position.x, tuning.m_listMidRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listMidRandom[distanceIndex].y));
                listType = "m_listMid";
                break;

            case RCHUNKOBSTACLE_HEIGHT.LOW:
                position = tuning.m_listDown[distanceIndex];
                position = new Vector2(Random.Range(position.x, tuning.m_listDownRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listDownRandom[distanceIndex].y));
                listType = "m_listDown";

                break;
            case RCHUNKOBSTACLE_HEIGHT.SUPERLOW:
                position = tuning.m_listSuperdown[distanceIndex];
                position = new Vector2(Random.Range(position.x, tuning.m_listSuperdownRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listSuperdownRandom[distanceIndex].y));
                listType = "m_listSuperdown";

                break;

            case RCHUNKOBSTACLE_HEIGHT.RANDOM:
                int random = Random.Range(0, 100);
                if (random >= 75)
                {
                    position = tuning.m_listUp[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listUpRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listUpRandom[distanceIndex].y));
                    listType = "m_listUp";
                }
                else if (random >= 50)
                {
                    position = tuning.m_listMid[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listMidRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listMidRandom[distanceIndex].y));
                    listType = "m_listMid";
                }
                else if (random >= 25)
                {
                    position = tuning.m_listDown[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listDownRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listDownRandom[distanceIndex].y));
                    listType = "m_listDown";
                }
                else
                {
                    position = tuning.m_listSuperdown[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listSuperdownRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listSuperdownRandom[distanceIndex].y));
                    listType = "m_listSuperdown";
                }

                break;
            case RCHUNKOBSTACLE_HEIGHT.CONTROLLEDRANDOM:

                distanceCount = GetObstacleDistance();
                if (distanceCount == 0)
                {
                    position = tuning.m_listUp[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listUpRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listUpRandom[distanceIndex].y));
                    listType = "m_listUp";
                }
                else if (distanceCount == 1)
                {
                    position = tuning.m_listMid[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listMidRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listMidRandom[distanceIndex].y));
                    listType = "m_listMid";
                }
                else if (distanceCount == 2)
                {
                    position = tuning.m_listDown[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listDownRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listDownRandom[distanceIndex].y));
                    listType = "m_listDown";
                }
                else
                {
                    position = tuning.m_listSuperdown[distanceIndex];
                    position = new Vector2(Random.Range(position.x, tuning.m_listSuperdownRandom[distanceIndex].x), Random.Range(position.y, tuning.m_listSuperdownRandom[distanceIndex].y));
                    listType = "m_listSuperdown";
                }

                break;

        }

        // The piece is placed at the cursor, which at this point still holds the end of the
        // previous piece, or the remembered end after a decision piece.
        RPlatformChunk platform = obstacleObject.GetComponent<RPlatformChunk>();

        obstacleObject.transform.localPosition = new Vector3(m_currentWidth, m_currentHeight);
        obstacleObject.transform.localScale = scale;
        obstacleObject.transform.localEulerAngles = new Vector3(0, 0, rot);

        // The flag marks the piece at index highscore minus one. With highscore 12 it appears on
        // index 11, the twelfth piece since Reset. Other pieces switch it off explicitly because
        // pooled objects can come back with it still active.
        if (OG.Datastore.db.highscore - 1 == m_currentIndex && OG.Datastore.db.highscore > 0)
        {
            if (platform.m_objectFlag)
            {
                platform.m_objectFlag.SetActive(true);
                platform.m_objectFlag.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            if (platform.m_objectFlag)
            {
                platform.m_objectFlag.gameObject.SetActive(false);
            }

        }

        // A normal piece moves the cursor to its own end root and remembers that point. A decision
        // piece sends the cursor back to the remembered end, so the next piece branches from the
        // same start as this one.
        if (!obstacleData.isDecisionMake)
        {
            m_currentHeight = platform.m_rootEnd.transform.position.y;
            m_currentWidth = platform.m_rootEnd.transform.position.x;
            m_previousRootEndPosition = platform.m_rootEnd.transform.position;
        }
        else
        {
            m_currentHeight = m_previousRootEndPosition.y;
            m_currentWidth = m_previousRootEndPosition.x;
        }


        // Keeps the path within a vertical band. If the unscaled offset would take the cursor to 6
        // or above, or below -6, the base down or up entry is used instead, without its random
        // corner. For example, a cursor at 4 with an offset of 2.5 would reach 6.5, so the down
        // entry replaces it.
        if (m_currentHeight + position.y >= 6)
        {
            position = tuning.m_listDown[distanceIndex];
            listType = "m_listDown";
        }
        else if (m_currentHeight + position.y < -6)
        {
            position = tuning.m_listUp[distanceIndex];
            listType = "m_listUp";
        }

        // The piece is reset before it is colored and before its gap root is moved.
        platform.Reset();
        ColorPlatformChunkPerObstacle(platform, (int)obstacleData.type);

        // A second ramp, capped at 0.2, gives a factor from 1.2 down to 1.0. For example, index 10
        // with highscore 25 gives 0.05 plus 0.1, which is 0.15, and a factor of 1.05.
        rubberBandValue = (m_currentIndex / 200f) + (0.2f * GetRubberBandDifficulty());
        if (rubberBandValue >= 0.2f)
        {
            rubberBandValue = 0.2f;
        }

        difficultySwitchValue = 1.2f - rubberBandValue;

        // Only the gap root's height bands change with the factor. With the factor at 1.0, SMALL
        // and RANDOM use heights 17 to 18, MEDIUM 18.26 to 19, and BIG 18.26 to 22. The horizontal
        // range is 4.6 times the factor up to 5.5.
        float leftDistanceNumberSmall = 4.6f * difficultySwitchValue;
        float smallRightNumber = 5.5f;
        float heightMinOne = 17 * difficultySwitchValue;
        float heightMinFirst = 18 * difficultySwitchValue;
        float heightMin = 18.26f * difficultySwitchValue;
        float heightMax = 19 * difficultySwitchValue;
        float heightMedOne = 18.26f * difficultySwitchValue;
        float heightMedFirst = 22 * difficultySwitchValue;
        RCHUNKOBSTACLE_SIZE gapDistanceType = obstacleData.gapDistanceType;
        switch (gapDistanceType)
        {
            case RCHUNKOBSTACLE_SIZE.SMALL:
                if (platform.m_rootTopGap)
                    platform.m_rootTopGap.transform.localPosition = new Vector3(Random.Range(leftDistanceNumberSmall, smallRightNumber), (Random.Range(heightMinOne, heightMinFirst)), 0);
                break;

            case RCHUNKOBSTACLE_SIZE.MEDIUM:
                if (platform.m_rootTopGap)
                    platform.m_rootTopGap.transform.localPosition = new Vector3(Random.Range(leftDistanceNumberSmall, smallRightNumber), (Random.Range(heightMin, heightMax)), 0);
                break;

            case RCHUNKOBSTACLE_SIZE.BIG:
                if (platform.m_rootTopGap)
                    platform.m_rootTopGap.transform.localPosition = new Vector3(Random.Range(leftDistanceNumberSmall, smallRightNumber), (Random.Range(heightMedOne, heightMedFirst)), 0);
                break;

            case RCHUNKOBSTACLE_SIZE.RANDOM:
                if (platform.m_rootTopGap)
                    platform.m_rootTopGap.transform.localPosition = new Vector3(Random.Range(leftDistanceNumberSmall, smallRightNumber), (Random.Range(heightMinOne, heightMinFirst)), 0);
                break;

            // CUSTOM and CONTROLLEDRANDOM leave the gap root where it is.
            case RCHUNKOBSTACLE_SIZE.CUSTOM:
                break;

            case RCHUNKOBSTACLE_SIZE.CONTROLLEDRANDOM:

                break;
        }

        // The far distance entries use their own factor instead: 0.7 plus a ramp capped at 0.3, so
        // 0.7 to 1.0. For example, index 10 with highscore 0 gives 0.1, and the far offset is
        // multiplied by 0.8.
        if (distanceIndex >= 2)
        {
            rubberBandValue = (m_currentIndex / 100f) + (0.3f * GetRubberBandDifficulty());
            if (rubberBandValue >= 0.3f)
            {
                rubberBandValue = 0.3f;
            }

            difficultySwitchValue = 0.7f + rubberBandValue;
        }

        // The chosen offset, scaled by the active factor, becomes the distance from this piece's
        // end to the next piece's start.
        m_currentHeight += position.y * difficultySwitchValue;
        m_currentWidth += position.x * difficultySwitchValue;

        string debugMessages = "Obstacle Diff : " + distanceIndex + ", List Type : " + listType + " Position : " + position + " Diff Multiplier : " + difficultySwitchValue + " Chunkcount "
            + m_currentObstacleChunkIndex + ", Size "
            + sizeType + ", Obstacle Data : " + obstacleData.type + " Name : " + obstacleObject + " Height : " + heightType;

        // The summary is stored on the piece so it can be inspected on that object.
        platform.m_debugSettings = debugMessages;
    }

    /// <summary>
    /// Set after a plank-3 piece in the older generators. It makes the next piece easy, plain and
    /// taken from the mid band.
    /// </summary>
    bool m_isCurve;

    /// <summary>
    /// The chunk being read and the position of its next obstacle. Both are advanced by
    /// GetObstacleData and replaced by ChangeChunkZoned.
    /// </summary>
    RCHUNK m_currentChunk;
    int m_currentObstacleChunkIndex;

    /// <summary>
    /// End point of the last non-decision piece, where decision pieces send the cursor back.
    /// </summary>
    Vector3 m_previousRootEndPosition;

    /// <summary>
    /// State for the pattern walkers. It holds the group and pattern chosen at random, and the next
    /// step within that pattern.
    /// </summary>
    int m_currentPatternGroup;
    int m_currentPatternGroupIndex;
    RPLATFORM_PATTERN_GROUP m_currentPatternGroupScript;
    int m_currentPattern;
    int m_currentPatternIndex;
    RPLATFORM_PATTERN m_currentPatternScript;

    /// <summary>
    /// The cache counter grows by count first. Once it reaches 20, the five entries from counter-20
    /// to counter-16 are deactivated. For example, two calls of 10 deactivate entries 0 to 4 on the
    /// second call. The list only has as many entries as earlier calls added, so one call may
    /// request at most 15 pieces.
    /// </summary>
    public void InstantiateLevelChunks(int count)
    {
        int highscore = OG.Datastore.db.highscore;

        m_currentCacheIndex += count;
        if (m_currentCacheIndex >= 20)
        {
            for (int i = m_currentCacheIndex - 20; i < m_currentCacheIndex - 15; i++)
            {
                m_listPlatformCache[i].SetActive(false);
            }
        }

        for (int i = 0; i < count; i++)
        {

            // After passing the highscore, every fifth index (15, 20, 25 with highscore 12) forces
            // a new chunk, on top of the change when a chunk runs out.
            if (m_currentIndex > highscore)
            {
                if (m_currentIndex % (poleNumberSwitch) == 0)
                {
                    ChangeChunkZoned();
                }
            }


            RCHUNKOBSTACLE obstacleData = GetObstacleData();

            // Difficulty 0 is always passed, so each type's first pool name is used here.
            GameObject obstacleObject = GetObstacleObject(obstacleData, 0);

            SetupObstacle(obstacleData, obstacleObject);

            m_listPlatformCache.Add(obstacleObject);

            // Incremented after setup, so SetupObstacle sees the index of the piece it is placing.
            m_currentIndex++;

        }
    }

    /// <summary>
    /// Same 10-piece color banding as ColorPlatformChunk, but counted by m_currentPoleNumber.
    /// </summary>
    public void ColorPlatform(RPlatform platform)
    {
        platform.m_rendererLandingPole.color = m_listPlatformColors[(m_currentPoleNumber / 10) % m_listPlatformColors.Count];
        if (platform.m_rendererLandingPole2)
            platform.m_rendererLandingPole2.color = m_listPlatformColors[(m_currentPoleNumber / 10) % m_listPlatformColors.Count];
    }

    /// <summary>
    /// Picks a random group and then a random pattern in it, and restarts at that pattern's first
    /// step.
    /// </summary>
    public void ChangePatternZoned()
    {
        m_currentPatternGroup = Random.Range(0, m_listPlatformPatternZoned.Count);
        m_currentPatternGroupScript = m_listPlatformPatternZoned[m_currentPatternGroup];
        m_currentPattern = Random.Range(0, m_currentPatternGroupScript.m_listPattern.Count);
        m_currentPatternScript = m_currentPatternGroupScript.m_listPattern[m_currentPattern];
        m_currentPatternIndex = 0;
    }

    /// <summary>
    /// Returns the row offset for the pattern's next platform type and advances. POLE gives 0,
    /// CURVE 3, TILT 9, BOX 12, GAP 15 and ROTATE 21, and other types give 0. A new pattern is
    /// picked when the current one is used up, so every pattern must have at least one step.
    /// </summary>
    public int GetPatternZoned(int count)
    {
        Debug.LogError("Get Pattern Zoned");
        if (m_currentPatternScript == null)
        {
            ChangePatternZoned();
        }

        if (m_currentPatternIndex >= m_currentPatternScript.m_listPattern.Count)
        {
            ChangePatternZoned();
        }

        int index = 0;
        switch (m_currentPatternScript.m_listPattern[m_currentPatternIndex])
        {
            case RPLATFORM_TYPE.POLE:
                index = 0;
                break;
            case RPLATFORM_TYPE.GAP:
                index = 15;
                break;
            case RPLATFORM_TYPE.CURVE:
                index = 3;
                break;
            case RPLATFORM_TYPE.TILT:
                index = 9;
                break;
            case RPLATFORM_TYPE.BOX:
                index = 12;
                break;
            case RPLATFORM_TYPE.ROTATE:
                index = 21;
                break;
        }
        m_currentPatternIndex++;
        return index;
    }

    public void ChangePattern()
    {
        m_currentPatternGroup = Random.Range(0, m_listPlatformPattern.Count);
        m_currentPatternGroupScript = m_listPlatformPattern[m_currentPatternGroup];
        m_currentPattern = Random.Range(0, m_currentPatternGroupScript.m_listPattern.Count);
        m_currentPatternScript = m_currentPatternGroupScript.m_listPattern[m_currentPattern];
        m_currentPatternIndex = 0;
    }

    /// <summary>
    /// Same as GetPatternZoned, but picks from m_listPlatformPattern.
    /// </summary>
    public int GetPattern(int count)
    {
        if (m_currentPatternScript == null)
        {
            ChangePattern();
        }

        if (m_currentPatternIndex >= m_currentPatternScript.m_listPattern.Count)
        {
            ChangePattern();
        }

        int index = 0;
        switch (m_currentPatternScript.m_listPattern[m_currentPatternIndex])
        {
            case RPLATFORM_TYPE.POLE:
                index = 0;
                break;
            case RPLATFORM_TYPE.GAP:
                index = 15;
                break;
            case RPLATFORM_TYPE.CURVE:
                index = 3;
                break;
            case RPLATFORM_TYPE.TILT:
                index = 9;
                break;
            case RPLATFORM_TYPE.BOX:
                index = 12;
                break;
            case RPLATFORM_TYPE.ROTATE:
                index = 21;
                break;
        }
        m_currentPatternIndex++;
        return index;
    }

    /// <summary>
    /// Unlike the size and distance readers, this one wraps back to entry 0. The difficulty
    /// sequence therefore always repeats in the same order.
    /// </summary>
    public int GetObstacleDifficulty()
    {
        int difficulty = m_listObstacleDifficulty[m_currentObstacleDifficulty];
        m_currentObstacleDifficulty++;
        if (m_currentObstacleDifficulty >= m_listObstacleDifficulty.Count)
        {
            m_currentObstacleDifficulty = 0;
        }
        return difficulty;
    }

    /// <summary>
    /// Each step combines a pattern row offset with a difficulty from the sequence to index a
    /// height band table chosen from the cursor height. It then applies tutorial and first-piece
    /// overrides, spawns the prefab, and may tilt it. Placement uses the offset keyed by the
    /// previous piece's type. It may add a risky rotator above, and finally moves the cursor by the
    /// piece's after-offset.
    /// </summary>
    public void InstantiateLevelPatterned(int count)
    {
        m_currentCacheIndex += count;
        if (m_currentCacheIndex >= 20)
        {
            for (int i = m_currentCacheIndex - 20; i < m_currentCacheIndex - 15; i++)
            {
                m_listPlatformCache[i].SetActive(false);
            }
        }

        for (int i = 0; i < count; i++)
        {
            int random = 0;
            int patternIndex = 0;

            patternIndex = GetPattern(count);
            ROBSTACLE platformData = m_listUp[0];
            random = GetObstacleDifficulty();

            int switchValue = 0;

            string listType = string.Empty;
            List<ROBSTACLE> listPlatformType;
            // Below height 2 the up band is always used. Above 10, down is used 60 percent of the
            // time and super-down 40 percent. In between, up is 50 percent, mid 10 percent and
            // down 40 percent.
            if (m_currentHeight < 2)
            {
                platformData = m_listUp[random + patternIndex];
                listType = "list up";

                listPlatformType = m_listUp;
            }
            else if (m_currentHeight > 10)
            {
                int randomHeight = Random.Range(0, 100);
                if (randomHeight >= 40)
                {
                    platformData = m_listDown[random + patternIndex];
                    listPlatformType = m_listDown;
                    listType = "list down";
                    switchValue = -1;
                }
                else
                {
                    platformData = m_listSuperDown[random + patternIndex];
                    listPlatformType = m_listSuperDown;
                    listType = "list super down";
                    switchValue = -2;
                }
            }
            else
            {
                int randomHeight = Random.Range(0, 100);
                if (randomHeight >= 50)
                {
                    // Beyond piece 9, up-band picks use row 1 of the block whatever the sequence
                    // said.
                    if (m_currentIndex > diagonalsChangeValue)
                    {
                        random = 1;
                    }
                    platformData = m_listUp[random + patternIndex];
                    listPlatformType = m_listUp;
                    listType = "list up";
                    switchValue = 1;
                }
                else if (randomHeight >= 40)
                {
                    platformData = m_listMid[random + patternIndex];
                    listPlatformType = m_listMid;
                    listType = "list mid";
                    switchValue = 0;
                }
                else
                {
                    platformData = m_listDown[random + patternIndex];
                    listPlatformType = m_listDown;
                    listType = "list down";
                    switchValue = -1;
                }
            }

            if (enableLevelDesignHack)
            {
                random = 0;
                platformData = m_listUp[0 + patternIndex];
                switchValue = 1;
                listPlatformType = m_listUp;

            }


            // The first piece sets random to 1. platformData is already picked by then, so this
            // only affects the steps below that read random.
            if (m_currentPoleNumber <= 0)
            {
                random = 1;
            }



            // The tutorial always uses the mid band's row 1 and skips the pattern offset.
            if (RCharacter.instance.m_isTutorial)
            {
                platformData = m_listMid[1];
                listPlatformType = m_listMid;
                random = 1;
                patternIndex = 0;
            }
            else if (random == 1)
            {
                // For down and mid picks with difficulty 1, the horizontal offset is drawn between
                // the x values of rows 0 and 2 of the same block.
                if (switchValue == -1 || switchValue == 0)
                {
                    platformData.position = new Vector3(Random.Range(listPlatformType[0 + patternIndex].position.x, listPlatformType[2 + patternIndex].position.x), platformData.position.y);
                }
            }

            // The cursor moves by the table offset before the spawn, so the piece is placed at the
            // new point.
            m_currentWidth += platformData.position.x;
            m_currentHeight += platformData.position.y;

            RPLATFORM_TYPE type = platformData.type;
            int platformType = (int)type;

            // Rolls 67 to 99 pick tier 0, 34 to 66 tier 1 and 0 to 33 tier 2, about one third
            // each.
            int difficulty = Random.Range(0, 100);
            if (difficulty >= 67)
            {
                difficulty = 0;
            }
            else if (difficulty >= 34)
            {
                difficulty = 1;
            }
            else
            {
                difficulty = 2;
            }

            if (RCharacter.instance.m_isTutorial)
            {
                difficulty = 0;
            }

            if (enableLevelDesignHack)
            {
                // Cycles the tier 0, 1, 2, then wraps and adds 3 to indexLevel, so consecutive
                // pieces show each tier in turn.
                difficulty = indexLevelType;
                if (indexLevelType > 1)
                {
                    indexLevelType = 0;
                    indexLevel += 3;
                    if (indexLevel == 6)
                    {
                        indexLevel += 3;
                    }
                }
                else
                {
                    indexLevelType += 1;
                }
                Debug.LogError("Platform Name : " + platformData.type + ", Index : " + indexLevel + ", Type : " + indexLevelType);
            }
            string pattern = m_listPlatform[platformType - 1].GetDifficulty(difficulty);
            GameObject obstacleObject = Singleton<OObjectMgr>.Instance.Spawn2D(pattern, new Vector2(m_currentWidth, 3f));
            RPlatform platform = obstacleObject.GetComponent<RPlatform>();
            platform.Reset();
            ColorPlatform(platform);

            platform.m_debugSettings = "Platform Name : " + platformData.type + ", Current Index : " + m_currentIndex + ", List Type : " + listType + ", List Type Index : " + (random + patternIndex) + ", x : " + platformData.position.x + ", y : " + platformData.position.y;

            // Rotate pieces and most others get the normal tint. Curve-block pieces, row offset 3,
            // are left white.
            if (platformData.type == RPLATFORM_TYPE.ROTATE)
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = m_colorNormal;
            }
            else if (patternIndex == 3)
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = m_colorNormal;
            }

            float difficultyMultiplierHeight = 0;
            float difficultyMultiplierWidth = 0;

            // The check comes before the counter is incremented, so diagonal mode flips when
            // pieces 10, 20, 30 and so on are placed.
            if (m_currentPoleNumber > 1 && m_currentPoleNumber % 10 == 0)
            {
                isDiagonals = !isDiagonals;
            }

            if (!RCharacter.instance.m_isTutorial)
            {

                // In diagonal mode, rolls 70 to 99 alternate the tilt using previousDiagonal: -5
                // after a flat or upward piece with difficulty 0, otherwise +5. Rolls 40 to 69
                // always tilt -5, and the rest stay flat. A -5 tilt lowers the next piece by 1,
                // and a +5 tilt pulls it 2 to the left.
                if (isDiagonals)
                {
                    difficulty = Random.Range(0, 100);
                    if (difficulty >= 70)
                    {
                        if (previousDiagonal <= 0 && random == 0)
                        {
                            obstacleObject.transform.localEulerAngles = new Vector3(0, 0, platform.defaultRotation - 5);

                            difficultyMultiplierHeight = -1;
                            if (random == 2)
                            {
                                difficultyMultiplierHeight = -2;
                            }
                            previousDiagonal = -5;
                        }
                        else
                        {
                            obstacleObject.transform.localEulerAngles = new Vector3(0, 0, platform.defaultRotation + 5);

                            difficultyMultiplierHeight = 0;
                            previousDiagonal = 5;
                            difficultyMultiplierWidth = -2;
                        }
                    }
                    else if (difficulty >= 40)
                    {
                        obstacleObject.transform.localEulerAngles = new Vector3(0, 0, platform.defaultRotation - 5);

                        difficultyMultiplierHeight = -1;
                        if (random == 2)
                        {
                            difficultyMultiplierHeight = -2;
                        }
                        previousDiagonal = -5;
                    }
                    else
                    {
                        obstacleObject.transform.localEulerAngles = new Vector3(0, 0, platform.defaultRotation);
                        previousDiagonal = 0;
                    }
                }
                else
                {
                    obstacleObject.transform.localEulerAngles = new Vector3(0, 0, platform.defaultRotation);
                    previousDiagonal = 0;
                }


            }
            else
            {
                obstacleObject.transform.localEulerAngles = new Vector3(0, 0, platform.defaultRotation);
                previousDiagonal = 0;
            }

            Vector3 position = Vector2.zero;
            // The extra offset depends on the type of the previous piece, through its row offset,
            // and is read from fields on the current prefab.
            switch (previousPlatformIndex)
            {
                case 0:
                    position = platform.m_offsetPole;
                    break;

                case 15:
                    position = platform.m_offsetGap;
                    break;

                case 3:
                    position = platform.m_offsetCurve;
                    break;

                case 9:
                    position = platform.m_offsetTilt;
                    break;

                case 12:
                    position = platform.m_offsetBox;
                    break;

                case 6:
                    position = platform.m_offsetOval;
                    break;

                case 18:
                    position = platform.m_offsetPolebox;
                    break;
                case 21:
                    position = platform.m_offsetRotate;
                    break;
            }

            // From the third piece on, a pole or gap block with difficulty 2 gets a rotate
            // obstacle tinted with the risky color. It sits half the step back and 5 units above
            // the cursor.
            if (m_currentPoleNumber > 1)
            {
                if (patternIndex == 0)
                {
                    if (random == 2)
                    {
                        ROBSTACLE platformData2 = m_listRotate[random];
                        RPLATFORM_TYPE type2 = RPLATFORM_TYPE.ROTATE;
                        int platformType2 = (int)type2;
                        
                        string pattern2 = m_listPlatform[platformType2 - 1].GetDifficulty(platformData.difficulty );
                        GameObject obstacleObject2 = Singleton<OObjectMgr>.Instance.Spawn2D(pattern2, new Vector2(m_currentWidth, 3f));
                        RPlatform platform2 = obstacleObject2.GetComponent<RPlatform>();
                        platform2.Reset();
                        obstacleObject2.transform.localPosition = new Vector2(m_currentWidth - (platformData.position.x / 2), m_currentHeight + 5);
                        obstacleObject2.GetComponent<SpriteRenderer>().color = m_colorRisky;
                    }
                   
                }
                else if (patternIndex == 15)
                {
                    if (random == 2)
                    {
                        ROBSTACLE platformData2 = m_listRotate[random];
                        RPLATFORM_TYPE type2 = RPLATFORM_TYPE.ROTATE;
                        int platformType2 = (int)type2;

                        string pattern2 = m_listPlatform[platformType2 - 1].GetDifficulty(platformData.difficulty);
                        GameObject obstacleObject2 = Singleton<OObjectMgr>.Instance.Spawn2D(pattern2, new Vector2(m_currentWidth, 3f));
                        RPlatform platform2 = obstacleObject2.GetComponent<RPlatform>();
                        platform2.Reset();
                        obstacleObject2.transform.localPosition = new Vector2(m_currentWidth - (platformData.position.x / 2), m_currentHeight + 5);
                        obstacleObject2.GetComponent<SpriteRenderer>().color = m_colorRisky;
                    }
                }
            }

            // Final position is the cursor plus the prefab's own offset plus the
            // predecessor-dependent offset.
            obstacleObject.transform.localPosition = new Vector2(m_currentWidth + platform.m_offset.x + position.x, m_currentHeight + platform.m_offset.y + position.y);
            m_isCurve = false;
            m_currentPoleNumber++;
            m_currentIndex++;

            // The counter was just incremented, so the marker appears on the piece whose 1-based
            // number equals the highscore.
            if (m_currentPoleNumber == OG.Datastore.db.highscore)
            {
                if (platform.m_bestScore)
                {
                    platform.m_bestScore.SetActive(true);
                }
            }
            else
            {
                if (platform.m_bestScore)
                {
                    platform.m_bestScore.SetActive(false);
                }
            }

            if (platform.m_labelScore)
                platform.m_labelScore.UpdateLabel(string.Empty);
            m_listPlatformCache.Add(obstacleObject);

            // The after-offset plus any diagonal adjustment sets where the next piece starts.
            m_currentWidth += platform.m_offsetAfter.x + difficultyMultiplierWidth;
            m_currentHeight += platform.m_offsetAfter.y + difficultyMultiplierHeight;
            // Remembered so the next piece can pick its predecessor-dependent offset.
            previousPlatformIndex = patternIndex;

        }
    }

    /// <summary>
    /// Flipped every 10 pieces by the patterned generator, and cleared by Reset.
    /// </summary>
    bool isDiagonals;

    /// <summary>
    /// Last tilt applied: -5, 0 or 5. It steers the alternating tilt choice.
    /// </summary>
    int previousDiagonal = 0;
    int previousPlatformIndex = 0;
    /// <summary>
    /// Takes each piece's difficulty from m_listDifficulty, wrapping. The code 10 becomes 0 or 1,
    /// 12 becomes 1 or 2, and 20 becomes 0 or 2. In each case the first value needs a roll above 50
    /// of 0 to 99, so 49 percent.
    /// </summary>
    public void InstantiateLevelControlledRandom(int count)
    {
        m_currentCacheIndex += count;
        if (m_currentCacheIndex >= 20)
        {
            for (int i = m_currentCacheIndex - 20; i < m_currentCacheIndex - 15; i++)
            {
                m_listPlatformCache[i].SetActive(false);
            }
        }

        for (int i = 0; i < count; i++)
        {
            int difficulty = m_listDifficulty[m_currentIndex % m_listDifficulty.Count];
            int plank = 0;

            switch (difficulty)
            {
                case 10:
                    if (Random.Range(0, 100) > 50)
                    {
                        difficulty = 0;
                    }
                    else
                    {
                        difficulty = 1;
                    }

                    break;

                case 12:
                    if (Random.Range(0, 100) > 50)
                    {
                        difficulty = 1;
                    }
                    else
                    {
                        difficulty = 2;
                    }
                    break;

                case 20:
                    if (Random.Range(0, 100) > 50)
                    {
                        difficulty = 0;
                    }
                    else
                    {
                        difficulty = 2;
                    }
                    break;
            }

            // A curve plank, row 3, is possible only on indices whose remainder mod 5 is 0 to 2,
            // and then only on a roll above 70, 29 percent.
            if (m_currentIndex % 5 <= 2 && Random.Range(0, 100) > 70)
            {
                plank = 3;
            }
            else
            {
                plank = 0;
            }

            // Right after a curve, the piece keeps difficulty 2 or drops to 0, never uses a plank,
            // and is forced into the mid band below.
            if (m_isCurve)
            {
                if (difficulty != 2)
                {
                    difficulty = 0;
                }
                plank = 0;
            }

            ROBSTACLE platformData = m_listUp[0];

            if (difficulty == 3)
            {
                difficulty = 2;
            }

            if (difficulty == 3)
            {
                platformData = m_listRotate[Random.Range(0, 2)];
            }
            else if (m_currentHeight < 3)
            {
                platformData = m_listUp[difficulty + plank];
            }
            else if (m_currentHeight > 6)
            {
                platformData = m_listDown[difficulty + plank];
            }
            else
            {
                int heightType = m_listHeightType[m_currentIndex];
                if (heightType == 99)
                {
                    int random = Random.Range(0, 100);
                    if (random >= 65)
                    {
                        platformData = m_listUp[difficulty + plank];
                    }
                    else if (random >= 30)
                    {
                        platformData = m_listMid[difficulty + plank];
                    }
                    else
                    {
                        platformData = m_listDown[difficulty + plank];
                    }
                }
                else if (heightType == -1)
                {
                    platformData = m_listDown[difficulty + plank];
                }
                else if (heightType == 0)
                {
                    platformData = m_listMid[difficulty + plank];
                }
                else if (heightType == 1)
                {
                    platformData = m_listUp[difficulty + plank];
                }


            }

            if (m_isCurve)
            {
                platformData = m_listMid[difficulty + plank];
            }



            // The tuner popup's width and height values scale the table offsets before they move
            // the cursor.
            m_currentWidth += platformData.position.x * RCharacter.instance.m_scriptTunerPopup.GetFloat("width");
            m_currentHeight += platformData.position.y * RCharacter.instance.m_scriptTunerPopup.GetFloat("height");

            Debug.Log(" Platform Index : " + m_currentIndex + ", X : " + platformData.position.x + " Difficulty : " + difficulty + " Width : " + m_currentWidth + " Height : " + m_currentHeight);

            RPLATFORM_TYPE type = platformData.type;
            int platformType = (int)type;

            // The prefab tier rises with progress: indices 0 to 9 use tier 0, 10 to 19 tier 1, and
            // 20 on tier 2. Curve planks use the table entry's own difficulty instead.
            int index = Mathf.FloorToInt(m_currentIndex / 10);
            if (index >= 2)
            {
                index = 2;
            }

            if (plank > 2)
            {
                index = platformData.difficulty;
            }
            string pattern = m_listPlatform[platformType - 1].GetDifficulty(index);
            GameObject obstacleObject = Singleton<OObjectMgr>.Instance.Spawn2D(pattern, new Vector2(m_currentWidth, 3f));
            RPlatform platform = obstacleObject.GetComponent<RPlatform>();
            platform.Reset();
            if (platformData.type == RPLATFORM_TYPE.ROTATE)
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = m_colorNormal;
            }
            else if (plank == 3)
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = m_colorNormal;
            }

            // Every tenth piece moves the level label to half a step behind the cursor and shows
            // the level number. Index 20, for example, shows "level 3".
            if (m_currentIndex % 10 == 0)
            {
                int currentLevel = 1 + m_currentIndex / 10;
                Debug.LogError("Level");
                m_labelLevel.gameObject.transform.localPosition = new Vector3(m_currentWidth - (platformData.position.x / 2), m_labelLevel.gameObject.transform.localPosition.y, 0);
                m_labelLevel.UpdateLabel("level " + currentLevel);
            }

            // A risky rotator is added above difficulty-2 pieces, but not right after a curve or
            // on a plank.
            if (!m_isCurve && plank <= 0)
            {
                if (difficulty == 2)
                {
                    ROBSTACLE platformData2 = m_listRotate[difficulty];
                    RPLATFORM_TYPE type2 = RPLATFORM_TYPE.ROTATE;
                    int platformType2 = (int)type2;

                    string pattern2 = m_listPlatform[platformType2 - 1].GetDifficulty(platformData.difficulty);
                    GameObject obstacleObject2 = Singleton<OObjectMgr>.Instance.Spawn2D(pattern2, new Vector2(m_currentWidth, 3f));
                    RPlatform platform2 = obstacleObject2.GetComponent<RPlatform>();
                    platform2.Reset();
                    obstacleObject2.transform.localPosition = new Vector2(m_currentWidth - (platformData.position.x / 2), m_currentHeight + 5);
                    obstacleObject2.GetComponent<SpriteRenderer>().color = m_colorRisky;
                }
            }

            // Rotate pieces sit 4 above the cursor. A curve sits 7 above and pulls the cursor back
            // 3, then sets m_isCurve so the next piece is constrained.
            if (platformData.type == RPLATFORM_TYPE.ROTATE)
            {
                obstacleObject.transform.localPosition = new Vector2(m_currentWidth, m_currentHeight + 4);
            }
            else if (plank == 3)
            {
                obstacleObject.transform.localPosition = new Vector2(m_currentWidth, m_currentHeight + 7);
                m_currentWidth -= 3;
                m_isCurve = true;
            }
            else
            {
                obstacleObject.transform.localPosition = new Vector2(m_currentWidth, m_currentHeight);
                m_isCurve = false;
            }
            m_currentIndex++;

            // This path calls m_bestScore without checking it, so every prefab it spawns needs
            // that object set. The index was just incremented, so the marker falls on the piece
            // whose 1-based number equals the highscore.
            if (m_currentIndex == OG.Datastore.db.highscore)
            {
                platform.m_bestScore.SetActive(true);
            }
            else
            {
                platform.m_bestScore.SetActive(false);
            }
            if (platform.m_labelScore)
                platform.m_labelScore.UpdateLabel(string.Empty + m_currentIndex);
            m_listPlatformCache.Add(obstacleObject);
        }
    }

    /// <summary>
    /// Like the controlled-random generator, but the difficulty is a fresh one-third roll each
    /// time. Tilt and box planks, rows 9 and 12, are added, and the prefab's own offsets move the
    /// cursor.
    /// </summary>
    public void InstantiateLevelFullRandom(int count)
    {

        m_currentCacheIndex += count;
        if (m_currentCacheIndex >= 20)
        {
            for (int i = m_currentCacheIndex - 20; i < m_currentCacheIndex - 15; i++)
            {
                m_listPlatformCache[i].SetActive(false);
            }
        }

        for (int i = 0; i < count; i++)
        {
            int difficulty = m_listDifficulty[m_currentIndex % m_listDifficulty.Count];
            int plank = 0;

            int random = Random.Range(0, 100);
            if (random >= 67)
            {
                difficulty = 0;
            }
            else if (random >= 34)
            {
                difficulty = 1;
            }
            else
            {
                difficulty = 2;
            }

            // The plank rolls cascade. A curve needs the index condition and more than 70. Failing
            // that, a tilt needs its own roll above 70, then a box needs another, otherwise there
            // is no plank.
            if (m_currentIndex % 5 <= 2 && Random.Range(0, 100) > 70)
            {
                plank = 3;
            }
            else if (Random.Range(0, 100) > 70)
            {
                plank = 9;
            }
            else if (Random.Range(0, 100) > 70)
            {
                plank = 12;
            }
            else
            {
                plank = 0;
            }

            if (m_isCurve)
            {
                if (difficulty != 2)
                {
                    difficulty = 0;
                }
                plank = 0;
            }

            ROBSTACLE platformData = m_listUp[0];

            if (difficulty == 3)
            {
                platformData = m_listRotate[Random.Range(0, 2)];
            }
            else if (m_currentHeight < 5)
            {
                platformData = m_listUp[difficulty + plank];
            }
            else if (m_currentHeight > 8)
            {
                platformData = m_listSuperDown[difficulty + plank];
            }
            else
            {


                random = Random.Range(0, 100);
                if (random >= 50)
                {
                    platformData = m_listUp[difficulty + plank];
                }
                else if (random >= 30)
                {
                    platformData = m_listMid[difficulty + plank];
                }
                else
                {
                    platformData = m_listDown[difficulty + plank];
                }
            }

            if (m_isCurve)
            {
                platformData = m_listMid[difficulty + plank];
            }



            m_currentWidth += platformData.position.x * RCharacter.instance.m_scriptTunerPopup.GetFloat("width");
            m_currentHeight += platformData.position.y * RCharacter.instance.m_scriptTunerPopup.GetFloat("height");


            RPLATFORM_TYPE type = platformData.type;
            int platformType = (int)type;

            // The prefab tier is rolled separately from the table difficulty, with the same
            // one-third split.
            random = Random.Range(0, 100);
            if (random >= 67)
            {
                random = 0;
            }
            else if (random >= 34)
            {
                random = 1;
            }
            else
            {
                random = 2;
            }
            string pattern = m_listPlatform[platformType - 1].GetDifficulty(random);


            GameObject obstacleObject = Singleton<OObjectMgr>.Instance.Spawn2D(pattern, new Vector2(m_currentWidth, 3f));
            RPlatform platform = obstacleObject.GetComponent<RPlatform>();
            platform.Reset();
            // The prefab's offset moves the cursor before placement, and its after-offset moves it
            // again at the end, so both shape the spacing.
            m_currentWidth += platform.m_offset.x;
            m_currentHeight += platform.m_offset.y;
            if (platformData.type == RPLATFORM_TYPE.ROTATE)
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = m_colorNormal;
            }
            else if (plank == 3)
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else
            {
                obstacleObject.GetComponent<SpriteRenderer>().color = m_colorNormal;
            }

            if (m_currentIndex % 10 == 0)
            {
                int currentLevel = 1 + m_currentIndex / 10;
                m_labelLevel.gameObject.transform.localPosition = new Vector3(m_currentWidth - (platformData.position.x / 2), m_labelLevel.gameObject.transform.localPosition.y, 0);
                m_labelLevel.UpdateLabel("level " + currentLevel);
            }

            // Rotators only appear after the sixth piece, and under the same difficulty, curve and
            // plank conditions as in the controlled-random generator.
            if (m_currentPoleNumber > 5 && !m_isCurve && plank <= 0)
            {
                if (difficulty == 2)
                {
                    ROBSTACLE platformData2 = m_listRotate[difficulty];
                    RPLATFORM_TYPE type2 = RPLATFORM_TYPE.ROTATE;
                    int platformType2 = (int)type2;

                    string pattern2 = m_listPlatform[platformType2 - 1].GetDifficulty(platformData.difficulty); 
                    GameObject obstacleObject2 = Singleton<OObjectMgr>.Instance.Spawn2D(pattern2, new Vector2(m_currentWidth, 3f));
                    RPlatform platform2 = obstacleObject2.GetComponent<RPlatform>();
                    platform2.Reset();
                    obstacleObject2.transform.localPosition = new Vector2(m_currentWidth - (platformData.position.x / 2), m_currentHeight + 5);
                    obstacleObject2.GetComponent<SpriteRenderer>().color = m_colorRisky;
                }
            }

            if (platformData.type == RPLATFORM_TYPE.ROTATE)
            {
                obstacleObject.transform.localPosition = new Vector2(m_currentWidth, m_currentHeight + 4);
            }
            else if (plank == 3)
            {
                obstacleObject.transform.localPosition = new Vector2(m_currentWidth, m_currentHeight + 7);
                m_currentWidth -= 3;
                m_isCurve = true;
            }
            else
            {
                obstacleObject.transform.localPosition = new Vector2(m_currentWidth, m_currentHeight);
                m_isCurve = false;
            }
            // Both counters advance here, so the color band, the score label and the best-score
            // marker follow m_currentPoleNumber.
            m_currentPoleNumber++;
            m_currentIndex++;

            if (m_currentPoleNumber == OG.Datastore.db.highscore)
            {
                if (platform.m_bestScore)
                    platform.m_bestScore.SetActive(true);
            }
            else
            {
                if (platform.m_bestScore)
                    platform.m_bestScore.SetActive(false);
            }
            if (platform.m_labelScore)
                platform.m_labelScore.UpdateLabel(string.Empty + m_currentPoleNumber);
            m_listPlatformCache.Add(obstacleObject);
            m_currentWidth += platform.m_offsetAfter.x;
            m_currentHeight += platform.m_offsetAfter.y;
        }
    }

    public void InstantiateLevel6(int count)
    {
    }

    void ChangeDifficulty()
    {

    }
    public void InstantiateLevel4(int count)
    {
    }

    public void InstantiateLevel3(int count)
    {
    }

    public void InstantiateLevel2(int count)
    {
    }


}
