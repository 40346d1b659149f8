using UnityEngine;

/// <summary>
/// Deactivates itself in Awake so the template is not shown when play starts.
/// </summary>
public class StageTemplate : MonoBehaviour
{
    private void Awake()
    {
        this.gameObject.SetActive(false);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
