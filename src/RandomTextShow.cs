using UnityEngine;

/// <summary>
/// Turns on one randomly chosen child text object at start.
/// </summary>
public class RandomTextShow : MonoBehaviour
{

    public GameObject[] TextShow;
    int index;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so the index stays inside the
        // array; an empty array throws here.
        index = Random.Range(0, TextShow.Length);
        TextShow[index].SetActive(true);
        print("Text Shown");
    }
}
