/*
 * Steps a four-part tutorial forward on each left click. It shows only the part that matches
 * tutorialProgress and changes canvas sorting orders so the right canvas draws on top. Past step
 * four it shows every part and destroys itself two seconds later.
 */
using UnityEngine;

public class ClickToDestroy : MonoBehaviour
{
    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
    public GameObject part4;
    public int tutorialProgress;
    // Start is called before the first frame update
    void Start()
    {
        tutorialProgress = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Progress starts at 0, so nothing changes until the first click makes it 1.
            tutorialProgress += 1;
        }
        if (tutorialProgress == 1)
        {
            part1.SetActive(true);
            part2.SetActive(false);
            part3.SetActive(false);
            part4.SetActive(false);

        }
        if (tutorialProgress == 2)
        {
            part1.SetActive(false);
            part2.SetActive(true);
            part3.SetActive(false);
            part4.SetActive(false);
        }
        if (tutorialProgress == 3)
        {
            part1.SetActive(false);
            part2.SetActive(false);
            part3.SetActive(true);
            part4.SetActive(false);
            // Step three raises InGameCanvas; step four lowers it again and raises UICanvas
            // instead.
            GameObject.Find("InGameCanvas").GetComponent<Canvas>().sortingOrder = 1;
          
        }
        if (tutorialProgress == 4)
        {
            part1.SetActive(false);
            part2.SetActive(false);
            part3.SetActive(false);
            part4.SetActive(true);
            GameObject.Find("InGameCanvas").GetComponent<Canvas>().sortingOrder = 0;
            GameObject.Find("UICanvas").GetComponent<Canvas>().sortingOrder = 1;
        }
        // Both canvases end at sorting order 1. Further clicks keep progress above 4, so this
        // branch runs every frame until the object is removed.
        if (tutorialProgress > 4)
        {
            GameObject.Find("InGameCanvas").GetComponent<Canvas>().sortingOrder = 1;
            GameObject.Find("UICanvas").GetComponent<Canvas>().sortingOrder = 1;
            part1.SetActive(true);
            part2.SetActive(true);
            part3.SetActive(true);
            part4.SetActive(true);
            Destroy(gameObject, 2);
        }
    }
}
