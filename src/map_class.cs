/*
 * Keeps a map's purchased flag in step with a PlayerPrefs key built from its sibling index, for
 * example 0_map_purchased for the first child.
 */
using UnityEngine;

public class map_class : MonoBehaviour {

    public bool is_purchased;

    public float price;

    public short x;

    public string name;

    void Start()
    {
        name = transform.GetSiblingIndex() + "_map_purchased";

        // A map marked purchased in the inspector always writes 1; otherwise a missing key reads
        // as 0 and the map stays unbought.
        if (is_purchased)
        {
            x = 1;
        }
        else
        {
            int a = PlayerPrefs.GetInt(name);

            if (a == 1)
            {
                is_purchased = true;

                x = 1;
            }
            else
            {
                is_purchased = false;
                x = 0;
            }
        }

        PlayerPrefs.SetInt(name, x);
    }
}
