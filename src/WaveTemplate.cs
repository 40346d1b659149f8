using UnityEngine;

/// <summary>
/// Starts 15 units right and scrolls left by x, the same way waves move.
/// </summary>
public class WaveTemplate : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Vector2 pos = transform.position;
        pos += new Vector2(15, 0);
        transform.position = pos;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UpdateScroll(float x)
    {
        Vector2 pos = transform.position;
        pos -= new Vector2(x, 0);
        transform.position = pos;
    }
}
