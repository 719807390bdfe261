/*
 * Walks a trail of arrow objects. Enabling shows the first three arrows, and each in-order
 * ShowArrow call reveals one more arrow ahead and hides one behind.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arrow : MonoBehaviour
{
    public GameObject[] Arrows;
    public int current_Arrow = 1;
    private void OnEnable()
    {
        // Needs at least three entries in Arrows.
        Arrows[0].SetActive(true);
        Arrows[1].SetActive(true);
        Arrows[2].SetActive(true);
    }

    public void ShowArrow(string No)
    {
        // Numbers other than current_Arrow are ignored. Example: current 1 and "1" gives 2, which
        // turns Arrows[3] on and Arrows[0] off.
        if (current_Arrow == int.Parse(No))
        {
            current_Arrow++;
        }
        else
        {
            return;
        }
        if (current_Arrow + 1 < Arrows.Length)
        {
            Arrows[current_Arrow + 1].SetActive(true);
            if (current_Arrow - 2 >= 0)
            {
                Arrows[current_Arrow - 2].SetActive(false);
            }
        }
    }
}
