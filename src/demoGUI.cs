/*
 * Draws one button per explosion prefab, the first half down the left edge and the rest down the
 * right edge. Clicking a button spawns its prefab at (0, 2, 0).
 */
using UnityEngine;

public class demoGUI : MonoBehaviour
{
    public GameObject[] explosions;

    void OnGUI()
    {
        for (int i = 0; i < (explosions.Length / 2); ++i)
        {
            GUI.color = new Color(1.0f, 0.75f, 0.5f);
            if (GUI.Button(new Rect(10, (i * 30) + 10, 100, 20), explosions[i].name))
            {
                GameObject.Instantiate(explosions[i], new Vector3(0, 2, 0), Quaternion.identity);
            }
        }

        int k = 0;
        // Integer halving puts the extra prefab on the right: with 5 prefabs, indices 0 and 1 go
        // left and indices 2 to 4 go right in rows k = 0 to 2.
        for (int i = (explosions.Length / 2); i < explosions.Length; ++i)
        {
            GUI.color = new Color(1.0f, 0.75f, 0.5f);
            if (GUI.Button(new Rect(Screen.width - 120, (k * 30) + 10, 100, 20), explosions[i].name))
            {
                GameObject.Instantiate(explosions[i], new Vector3(0, 2, 0), Quaternion.identity);
            }
            k++;
        }
    }
}
