using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_music : MonoBehaviour {

    static GameObject me = null;
    static int x = 0;

    void Awake()
    {
        Shader.WarmupAllShaders(); //to take the shader lagg from the pc

        if (x == 0)
        {
            me = this.gameObject;

            me.GetComponent<AudioSource>().Play(); //while x=0 you play the sound first loop

            DontDestroyOnLoad(me);
        }
        x += 1;
    }

    void OnLevelWasLoaded(int level)
    {
        if(level > 7)
        {
            Destroy(me);

            x = 0;

            Destroy(this.gameObject);
        }
    }
}
