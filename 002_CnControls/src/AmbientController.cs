/*
 * Sets up the scene's look on start: one light and a matching skybox chosen by the ambient index,
 * optional rain particles with looping audio, and an optional music object. Lights and skyboxes
 * are paired by index, so both arrays are expected to be the same length; a mismatch is only
 * logged.
 */
using UnityEngine;


public class AmbientController : MonoBehaviour
{
    /*Rain Type*/
    public const int RAIN_DEACTIVATED = 0;
    public const int RAIN_SMALL = 1;
    public const int RAIN_HARD = 2;
    /*Ambient Mode*/
    public const int RANDOM_AMBIENT = 11;
    /*Lights*/
    public Light[] lights;
    /*Skybox of Ambient*/
    public Material[] skyboxes;
    /*Actual Ambient*/
    public int ambient;
    /*Actual rain*/
    public int rain;
    /*Rainning Particles*/
    public GameObject smallRain;
    public GameObject hardRain;
    /*Rain audio*/
    public GameObject rainSoftAudio;
    public GameObject rainHardAudio;
    public GameObject musicManager;
    /*Start function*/
    void Start()
    {
        if (lights.Length != skyboxes.Length)
        {
            Debug.LogError("LIGHT_CONTROLLER : Different amount of lights and skyboxes");
        }
        // Random mode picks ambient 0 to 2 and rain 0 to 4, because the int Range excludes the
        // upper bound. Rain values 3 and 4 match no case in setRaining, so it rains in two of five
        // draws.
        if (ambient == RANDOM_AMBIENT)
        {
            ambient = Random.Range(0, 3);
            rain = Random.Range(0, 5);
        }
        setAmbient(ambient);
        setRaining(rain);
        if (musicManager)
        {
            Instantiate(musicManager);
        }
    }

    /*Manage Lights */
    public void setAmbient(int index)
    {
        // An out-of-range index leaves lights and skybox as they were. The two checks are
        // separate, so an index valid for only one array changes only that one.
        if (index < lights.Length && index >= 0)
        {
            for (int a = 0; a < lights.Length; a++)
            {
                lights[a].gameObject.SetActive(false);
            }
            lights[index].gameObject.SetActive(true);
        }
        if (index < skyboxes.Length && index >= 0)
        {
            RenderSettings.skybox = skyboxes[index];
        }
    }

    /*Manage Weather*/
    public void setRaining(int typeRain)
    {
        // RAIN_DEACTIVATED and any unmatched value spawn nothing. Each call instantiates new
        // objects, so calling again adds a second rain system rather than replacing the first.
        if (typeRain == RAIN_SMALL)
        {
            // The particles sit 10 units above this object and are parented to it so they follow
            // it; the audio object is not parented.
            GameObject rainObj = Instantiate(smallRain) as GameObject;
            rainObj.transform.position = transform.position;
            rainObj.transform.position += new Vector3(0, 10, 0);
            rainObj.transform.parent = transform;
            //Audio
            GameObject audioObj = Instantiate(rainSoftAudio, transform.position, Quaternion.identity) as GameObject;
            audioObj.GetComponent<AudioSource>().loop = true;
            audioObj.GetComponent<AudioSource>().volume = 0.5f;
        }
        else if (typeRain == RAIN_HARD)
        {
            GameObject rainObj = Instantiate(hardRain) as GameObject;
            rainObj.transform.position = transform.position;
            rainObj.transform.position += new Vector3(-1, 10, 0);
            rainObj.transform.parent = transform;
            //Audio
            GameObject audioObj = Instantiate(rainHardAudio, transform.position, Quaternion.identity) as GameObject;
            audioObj.GetComponent<AudioSource>().loop = true;
            audioObj.GetComponent<AudioSource>().volume = 0.5f;
        }
    }
}
