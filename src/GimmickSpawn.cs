/*
 * Builds a stage from wave prefabs placed side by side under this object and scrolls them left.
 * Start fills the first screen through SetInitWave; each UpdateScroll call then shifts spawnPos
 * and every wave left, adds a wave when spawnPos comes near, destroys waves far off screen and
 * checks for the stage end. Waves come in array order, or at random in endless mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickSpawn : MonoBehaviour
{
    /// <summary>
    /// Extra object placed inside a wave: spawnedNum is matched to the wave's index in waves, pos.x
    /// is an offset from the wave's x and pos.y is the height.
    /// </summary>
    [System.Serializable]
    public struct Item
    {
        public int spawnedNum;
        public Vector2 pos;
        public GameObject prefab;
    }
    [SerializeField]
    public GameObject[] waves;
    // エディットさん用
    [SerializeField]
    public List<Item> itemList;
    private int stageGimmickNum;
    //出現地点
    private float spawnPos;
    private int spawnedNum;
    //エンドレスかどうか
    [SerializeField]
    private bool isEndless;

    private static GimmickSpawn instance = null;

    private GameObject character;

    /// <summary>
    /// Index of the last random pick in endless mode, excluded from the next pick so no wave
    /// repeats back to back; -1 excludes none.
    /// </summary>
    private int prevWaveId = -1;

    private float progress;

    private readonly float CameraWidth = 32f;
    private float stageWidth;

    #region Accessor

    public bool IsEndless
    {
        set
        {
            this.isEndless = value;
        }
    }

    public static GimmickSpawn Instance
    {
        get
        {
            return instance;
        }
    }

    public float Progress
    {
        get
        {
            return this.progress + Character.Instance.transform.position.x;
        }
    }

    public float StageWidth
    {
        get
        {
            return stageWidth;
        }
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        if (!instance) instance = this;

        Vector3 tmp = this.transform.position;
        tmp += new Vector3(CameraWidth / 2, 0);
        this.transform.position = tmp;
        this.stageGimmickNum = waves.Length;
        this.stageWidth = tmp.x;
        // stageWidth starts from the shifted x and adds every wave's width except the last: from x
        // 0 the spawner moves to 16, and three 29-wide waves give 16 + 29 + 29 = 74.
        for (int i = 0; i < stageGimmickNum - 1; i++)
        {
            stageWidth += waves[i].GetComponent<Wave>().width;
        }
        if (TutorialManager.Instance != null)
        {
            SetInitWave(0);
        }
        else
        {
            SetInitWave(0);
        }

        character = GameObject.Find("Character");
    }

    /// <summary>
    /// Places consecutive waves until spawnPos reaches one camera width past the spawner; only a
    /// start count of 0 resets spawnPos to the spawner, other counts continue from the current
    /// spawnPos.
    /// </summary>
    public void SetInitWave(int _spawnedNum = 0)
    {
        spawnedNum = _spawnedNum;
        if (spawnedNum == 0)
        {
            spawnPos = transform.position.x;
        }
        //プレハブ足りない時がある
        while (spawnPos < CameraWidth + transform.position.x)
        {
            int waveId = getWaveId();
            if (waves[waveId] == null)
            {
                ConsoleLogger.LogError("checkpoint error");
                return;
            }
            GameObject waveObj = (GameObject)Instantiate(waves[waveId]
                , new Vector3(spawnPos, 0, 0), Quaternion.identity);
            waveObj.transform.parent = this.transform;
            // Landmarks get the wave index here but the spawn count in spawnGimmick; in order mode
            // the two are the same.
            waveObj.GetComponent<Wave>().SetSpawnedNum(waveId);

            foreach (var item in getSpawnedItemList(waveId))
            {
                GameObject itemObj = (GameObject)Instantiate(item.prefab, new Vector3(spawnPos + item.pos.x, item.pos.y, 0), Quaternion.identity);
                itemObj.transform.parent = waveObj.transform;
            }

            spawnPos += waveObj.GetComponent<Wave>().width;
            spawnedNum++;

            //最後ならぬける
            if (spawnedNum >= stageGimmickNum) break;
        }
    }

    /// <summary>
    /// Endless mode picks uniformly among all indices but the previous one: with four waves and
    /// previous 2, from 0, 1 and 3.
    /// </summary>
    private int getWaveId()
    {
        if (isEndless == false)
        {
            return spawnedNum;
        }
        else
        {
            List<int> idList = new List<int>();
            for (int i = 0; i < waves.Length; i++)
            {
                if (i != prevWaveId)
                {
                    idList.Add(i);
                }
            }
            int num = UnityEngine.Random.Range(0, idList.Count);
            prevWaveId = idList[num];

            return prevWaveId;
        }
    }
    //ギミック吐き出し
    public void UpdateScroll(float x)
    {
        //スポーン位置設定
        spawnPos -= x;

        //スポーン
        if ((isEndless || spawnedNum < stageGimmickNum) && spawnPos < CameraWidth * 1.5)
        {
            // Adds at most one wave per call, once spawnPos is under 1.5 camera widths (48) and
            // waves remain or the stage is endless.
            spawnGimmick();
        }

        // Each wave overwrites stageClear, so the last wave examined decides; an end wave whose x
        // the character has passed sets it true for that wave.
        bool stageClear = false;
        //画面外に出たものはdestroy
        Wave[] allChildren = GetComponentsInChildren<Wave>();
        foreach (Wave child in allChildren)
        {
            child.transform.position -= new Vector3(x, 0, 0);

            //ステージ終端でのBgManager操作とあれ
            if (child.isEnd)
            {
                // Fires once the end wave's right edge is less than one unit past the screen's
                // right edge in world space, and again on every later call while that holds.
                if (child.transform.position.x + child.width < Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x + 1)
                {
                    BgManager.Instance.IsScroll = false;
                    GameManager.Instance.StageComplete(GameObject.FindGameObjectWithTag("EndPosition").transform.position);
                }
            }

            // A wave is destroyed once its right edge is more than a camera width left of x 0.
            if (child.transform.position.x + child.width < -CameraWidth)
            {
                Destroy(child.gameObject);
            }

            if (spawnedNum >= stageGimmickNum
                && character.transform.position.x > child.transform.position.x + child.width)
            {
                stageClear = true;
            }
            else
            {
                stageClear = false;
            }

            if (child.isEnd)
            {
                if (character.transform.position.x > child.transform.position.x)
                {
                    stageClear = true;
                }
            }
        }
        if (stageClear)
        {
            if (TutorialManager.Instance != null)
            {
                TutorialManager.Instance.StageComplete();
            }
            return;
        }
        //進捗更新
        progress += x;
    }

    //ギミック発生
    void spawnGimmick()
    {
        int waveId = getWaveId();
        GameObject waveObj = (GameObject)Instantiate(waves[waveId]
            , new Vector3(spawnPos, 0, 0), Quaternion.identity);
        Wave wave = waveObj.GetComponent<Wave>();
        wave.SetSpawnedNum(spawnedNum);
        if (wave.isNotFrontBg)
        {
            GameObject.Find("Front").GetComponent<BgFront>().DestroyEndLandmarkBg(spawnPos);
        }
        waveObj.transform.parent = this.transform;

        foreach (var item in getSpawnedItemList(waveId))
        {
            GameObject itemObj = (GameObject)Instantiate(item.prefab, new Vector3(spawnPos + item.pos.x, item.pos.y, 0), Quaternion.identity);
            itemObj.transform.parent = waveObj.transform;
        }

        this.spawnPos += wave.width;

        this.spawnedNum++;
    }

    /// <summary>
    /// Returns the itemList entries for the given wave index in list order, or an empty list when
    /// none match.
    /// </summary>
    private List<Item> getSpawnedItemList(int spawnedNum)
    {
        List<Item> spawnedItemList = new List<Item>();
        foreach (Item item in this.itemList)
        {
            if (item.spawnedNum == spawnedNum)
            {
                spawnedItemList.Add(item);
            }
        }

        return spawnedItemList;
    }
}
