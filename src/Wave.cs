/*
 * Describes one stage segment's width, height and end flags, and passes a spawn number to every
 * landmark gimmick beneath it.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public bool isEnd;
    public bool isNotFrontBg;
    public float width = 29;
    public float height = 13.5f;

    public void SetSpawnedNum(int num)
    {
        GimmickLandmark[] landmarks = GetComponentsInChildren<GimmickLandmark>();
        foreach (var mark in landmarks)
        {
            mark.SetSpawnedNum(num);
        }
    }
}
