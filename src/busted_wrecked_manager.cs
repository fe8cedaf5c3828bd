using UnityEngine;
using UnityEngine.UI;

public class busted_wrecked_manager : MonoBehaviour {

    public Image armor_img; //the armour bar of the player
}
