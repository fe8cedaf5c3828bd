/*
 * Draws a 2-unit wire sphere at this object in the editor, tinted gismo_color.
 */
using UnityEngine;

public class gismo : MonoBehaviour {

    public Color gismo_color;

	void OnDrawGizmos()
    {
        Gizmos.color = gismo_color;
        Gizmos.DrawWireSphere(transform.position, 2f);
    }
}
