using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_music : MonoBehaviour {

    static GameObject me = null;
    static int instances = 0;

    void Awake()
    {
        Shader.WarmupAllShaders(); //to take the shader lagg from the pc

        // Only the first instance plays and survives scene loads; later copies are still counted.
        if (instances == 0)
        {
            me = this.gameObject;

            me.GetComponent<AudioSource>().Play(); //while instances=0 you play the sound first loop

            DontDestroyOnLoad(me);
        }
        instances += 1;
    }

    void OnLevelWasLoaded(int level)
    {
        // Scene indices above 7 end the music: the kept object and this one are destroyed and the
        // count is reset.
        if(level > 7)
        {
            Destroy(me);

            instances = 0;

            Destroy(this.gameObject);
        }
    }
}
