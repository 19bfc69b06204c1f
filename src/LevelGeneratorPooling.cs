using UnityEngine;

/// <summary>
/// Builds the level once from a fixed pool of platforms, then reuses deactivated ones in later
/// passes and finally places the end platforms and the ship.
/// </summary>
public class LevelGeneratorPooling : MonoBehaviour {
    /// <summary>
    /// 6 first platforms should be smaller and y == 0
    /// </summary>
    private const int LVL_BEGINING_FIRST_N_PLATFORMS_Y0 = 6;
    /// <summary>
    /// skip generating collectables for first N platforms
    /// </summary>
    private const int LVL_BEGINING_FIRST_N_PLATFORMS_WITHOUT_ITEMS = 6;

    [SerializeField]
    private Transform m_platformPrefab;
    [Tooltip("Parent GameObject for platforms")]
    [SerializeField]
    private Transform m_platformParent;

    // References to monster GameObject and its parent GameObject for hierarchy
    [SerializeField]
    private Transform m_monsterPrefab;
    [SerializeField]
    private Transform m_monsterParent;
    // References to health collectable GameObject and its parent GameObject for hierarchy
    [SerializeField]
    private Transform m_healthCollectablePrefab;
    [SerializeField]
    private Transform m_healthCollectableParent;

    [SerializeField]
    private Transform m_spaceShipPrefab;

    [Tooltip("Total num of platforms in the level pool")]
    [SerializeField]
    private int m_levelLength = 100;
   
    [SerializeField]
    private float m_minPositionY;
    [Tooltip("Gap between two separate platforms")]
    [SerializeField]
    private float m_platformsGap = 3f;
    [Tooltip("Distance between two platform prefabs in one platform blocks. Its better to keep == length of platform or less, otherwise block will have extra gaps")]
    [SerializeField]
    private float m_platformsStep = 6f;

    [SerializeField]
    private float m_maxPositionY = 7f;

    [SerializeField]
    private float m_chanceForMonsterExistens = 0.25f;
    [SerializeField]
    private float m_chanceForHealthExistance = 0.1f;
    [SerializeField]
    private float m_HealthCollectableMinY = 1f;
    [SerializeField]
    private float m_HealthCollectableMaxY = 3f;

    [Tooltip("How many platforms can form one continues platform ")]
    [SerializeField]
    private int m_platformLengthMin = 1;
    [Tooltip("How many platforms can form one continues platform ")]
    [SerializeField]
    private int m_platformLengthMax = 4;

    private float m_platformLastPositionX;

    private Transform[] m_platformArray;
    private int m_currentRegeneration;
    private int m_lastPlatforms = 2;

    // Use this for initialization
    private void Start() {
        // Level 1 keeps the inspector values; later levels take chances from LevelProps and
        // randomise the layout.
        if (GameManager.Instance.m_level > 1) {
            m_chanceForMonsterExistens = GameManager.Instance.LevelProps.m_levelMonsterChance;
            m_chanceForHealthExistance = GameManager.Instance.LevelProps.m_levelHealthChance;

            m_platformsGap = Random.Range(1.5f, 4f);
            m_maxPositionY = Random.Range(1f, 5f);
            // int Random.Range excludes the top value, so this gives min+2 to 6.
            m_platformLengthMax = Random.Range(m_platformLengthMin + 2, 7);
        }

        // CreatePlatforms counts as the first regeneration.
        CreatePlatforms();
    }

    // Update is called once per frame
    private void Update() {
    }

    //Generate initial pool (second screen and forward)
    private void CreatePlatforms() {
        m_currentRegeneration++;

        m_platformArray = new Transform[m_levelLength];
        for (int i = 0; i < m_platformArray.Length; i++) {
            // Create platforms using Object pooling
            Transform platform = Instantiate(m_platformPrefab, Vector3.zero, Quaternion.identity);
            m_platformArray[i] = platform;
        }

        for (int i = 0; i < m_platformArray.Length;) {
            float platformPositionY = Random.Range(m_minPositionY, m_maxPositionY);
            // Exclusive upper bound: with 1 and 4, a block holds 1 to 3 platforms.
            int platformCurrentLength = Random.Range(m_platformLengthMin, m_platformLengthMax);

            Vector3 platformPosition = Vector3.zero;
            // The first six slots are single platforms at y = 0, giving a flat run at the start.
            if (i < LVL_BEGINING_FIRST_N_PLATFORMS_Y0) {
                platformPositionY = 0;
                platformCurrentLength = 1;
            }

            for (int j = 0; j < platformCurrentLength; j++) {

                //if first block skip platformsStep
                float step = i > 0 ? m_platformsStep : 0;
                platformPosition = new Vector3(step + m_platformLastPositionX, platformPositionY, 0f);
                // i + j can pass the array end on the last block; SetPlatform skips out-of-range
                // indices, and nothing is spawned there.
                SetPlatform(i + j, platformPosition);

                // Strictly greater, so items begin from index 7 onward.
                if (i > LVL_BEGINING_FIRST_N_PLATFORMS_WITHOUT_ITEMS && i + j < m_platformArray.Length) {
                    SpawnCollectableAndMonster(platformPosition);
                }
            }

            i += platformCurrentLength;
            // No gap is added until the flat start is done, so those first platforms sit one step
            // apart.
            if (i >= LVL_BEGINING_FIRST_N_PLATFORMS_Y0) {
                m_platformLastPositionX += m_platformsGap;
            }
        }
    }

    //Place pooled platform and set its parent
    private void SetPlatform(int i, Vector3 platformPosition) {
        if (i < m_platformArray.Length) {
            // Each placed platform becomes the anchor for the next X position.
            m_platformLastPositionX = platformPosition.x;

            m_platformArray[i].position = platformPosition;
            m_platformArray[i].parent = m_platformParent;
        } 
    }

    // Pool from comming 
    public void PoolPlatforms() {
        // Runs once per regeneration up to the game's limit; the next call builds the level end,
        // and any later call does nothing.
        if (++m_currentRegeneration <= GameManager.Instance.m_numberOfLevelRegenerations) {
            //Reaffirm and update the pool
            int currentActive = 0;
            float oldPlatformY = 0f;

            for (int i = 0; i < m_platformArray.Length; i++) {
                // A new length is drawn on every slot, but only the one drawn when a new block
                // starts is used.
                int platformCurrentLength = Random.Range(m_platformLengthMin, m_platformLengthMax);

                // Check if platform is activated or not
                if (!m_platformArray[i].gameObject.activeInHierarchy) {
                    // A block of inactive slots shares one height, and a gap comes before it.
                    if (currentActive == 0) {
                        currentActive = platformCurrentLength;
                        oldPlatformY = Random.Range(m_minPositionY, m_maxPositionY);
                        // Calculate X position of Platforms the multipla step calculation is important to give space between each group of platforms
                        m_platformLastPositionX += m_platformsGap;
                    }

                    // Activate platform using Object pooling
                    m_platformArray[i].gameObject.SetActive(true);

                    // Each reused platform is placed one step after the last one, in array order,
                    // not in the order the platforms fell behind.
                    Vector3 platformPosition = new Vector3(m_platformsStep + m_platformLastPositionX, oldPlatformY, 0f);
                    SetPlatform(i, platformPosition);

                    SpawnCollectableAndMonster(platformPosition);

                    if (currentActive > 0) {
                        currentActive--;
                    }
                }
            }
        } else if (m_currentRegeneration == GameManager.Instance.m_numberOfLevelRegenerations + 1) {
            GenerateLevelLastPlatforms();
        }
    }

    // Generate platforms for end of level
    private void GenerateLevelLastPlatforms() {
        // Places at most m_lastPlatforms platforms, and only while enough inactive slots remain in
        // the pool.
        for (int i = 0, j = 0; i < m_platformArray.Length && j < m_lastPlatforms; i++) {
            // Check if platform is activated or not
            if (!m_platformArray[i].gameObject.activeInHierarchy) {

                // Activate platform using Object pooling
                m_platformArray[i].gameObject.SetActive(true);

                // Calculate X position of Platforms the multipla step calculation is important to give space between each group of platforms
                Vector3 platformPosition = new Vector3(m_platformsStep + m_platformLastPositionX, 0f, 0f);

                m_platformArray[i].position = platformPosition;
                m_platformLastPositionX = platformPosition.x;

                // The ship goes on the first end platform only.
                if (j == 0) {
                    SpawnSpaceship(platformPosition);
                }

                j++;
            }
        }
    }

    //Spawn spaceship on last platform 
    private void SpawnSpaceship(Vector3 platformPosition) {
        if (m_spaceShipPrefab != null) {
            Instantiate(m_spaceShipPrefab, platformPosition, Quaternion.identity);
        }
    }

    /// <summary>
    /// Spawn monsters and health collectables with random chance
    /// </summary>
    private void SpawnCollectableAndMonster(Vector3 position) {
        // Monster existance
        bool hasMonster = false;
        if (Random.Range(0f, 1f) < m_chanceForMonsterExistens) {
            // Spawn monster at random point at platform X position
            Vector3 monsterPosition = new Vector3((position.x - Random.Range(1, 4)), position.y + 0.1f, 0f);
            Transform monster = Instantiate(m_monsterPrefab, monsterPosition, Quaternion.Euler(0f, -90f, 0f));
            monster.SetParent(m_monsterParent);

            hasMonster = true;
        }

        // Health Collectable existance
        if (Random.Range(0f, 1f) < m_chanceForHealthExistance && !hasMonster) {
            // Shifted back 0 to 5 units and raised between the min and max heights.
            Vector3 healthPosition = new Vector3((position.x - Random.Range(0, 6)), position.y + Random.Range(m_HealthCollectableMinY, m_HealthCollectableMaxY), 0f);
            Transform healthCollectable = Instantiate(m_healthCollectablePrefab, healthPosition, Quaternion.identity);
            healthCollectable.SetParent(m_healthCollectableParent);
        }
    }
}
