/*
 * Singleton holding the level's width and height and an edit mode; the first instance to wake
 * claims the slot, and every instance resets its own width to 25.
 */
using UnityEngine;

public class LevelEditManager : MonoBehaviour
{
    public enum EditType
    {
        Wave,//ウェーブ単位の編集
        Stage,//ステージ全体の編集
    }
    private readonly float InitWidth = 25.0f;

    //ステージの横幅
    public float width;
    //ステージの高さ
    public float height = 15;

    public EditType type;

    public string WaveName = string.Empty;

    private static LevelEditManager instance = null;

    public static LevelEditManager Instance
    {
        get
        {
            return instance;
        }
    }
    // Use this for initialization
    public void Awake()
    {
        if (!instance) instance = this;
        width = this.InitWidth;
    }

    /// <summary>
    /// Wave mode hides every child of the Stage object, resets the width to 25 and sets WaveName to
    /// "Wave"; Stage mode shows the children again and sets the width to 0.
    /// </summary>
    public void ChangeEditType()
    {
        switch (type)
        {
            case EditType.Wave:
                foreach (Transform child in GameObject.Find("Stage").transform)
                {
                    child.gameObject.SetActive(false);
                }
                width = this.InitWidth;
                WaveName = "Wave";
                break;
            case EditType.Stage:
                foreach (Transform child in GameObject.Find("Stage").transform)
                {
                    child.gameObject.SetActive(true);
                }
                this.width = 0;
                break;
            default:
                break;
        }
    }
    void OnDrawGizmos()
    {
    }
}
