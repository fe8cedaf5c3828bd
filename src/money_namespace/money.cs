/*
 * Keeps a run's money in static state, so waypoints can pay through transactions without a
 * reference. Start resets the total and caches the text and the chase_stars script, so a
 * police_car deal needs that Start to have run first.
 */
using UnityEngine;

using UnityEngine.UI;

namespace money_namespace
{
    public class money : MonoBehaviour {

        public GameObject money_canvas;

        private static Text money_text;

        public static long current_money = 0;

        private static int police_car_trans = 25;

        private static int bonus_trans = 200;

        private static chase_stars stars_scripts;

        public GameObject stars_manager;

        // Use this for initialization
        void Start()
        {
            current_money = 0;

            money_text = money_canvas.GetComponentInChildren<Text>();

            stars_scripts = stars_manager.GetComponent<chase_stars>();
        }

        public static void transactions(string deal) // will depend on how many times you have busted the player + the type of deal
        {
            switch (deal)
            {
                case "police_car":
                    // police_car adds 25 and raises the chase penalty by one; bonus adds 200; any
                    // other string leaves the total alone but still refreshes the label.
                    current_money += police_car_trans;
                    stars_scripts.penality += 1;
                    break;

                case "bonus":
                    current_money += bonus_trans;
                    break;
            }

            if (money_text != null)
            {
                // Eight-digit padding: 225 shows as 00000225 $.
                money_text.text = "" + current_money.ToString("00000000") + " $";
            }
        }
    }
}
