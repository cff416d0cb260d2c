/*
 * Keeps one persistent music object across scenes and crossfades between its two audio sources:
 * the first holds menu music and the second holds game music. Start picks one of two track pairs,
 * switching to the other pair on each launch through the "currentAudioTrack" pref, and starts both
 * sources playing. Update checks the active scene every frame. In "Select" it moves volume toward
 * the game track, and on either start screen it moves volume toward the menu track.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Music : MonoBehaviour{


    public AudioSource[] sources = new AudioSource[2];
    public float delta = 0.02f;
    /// <summary>
    /// The first instance claims this reference and survives scene loads; any later copy destroys
    /// its own GameObject in Awake.
    /// </summary>
    static Music instanceRef;
    private Scene scene;
	// Use this for initialization

    void Awake()
    {
    if (instanceRef == null)
        {
            instanceRef = this;
            DontDestroyOnLoad(gameObject);
        }
    else
        {
            Destroy(gameObject);
        }
    }
	void Start () {
        // Replaces the inspector array. The object needs at least two AudioSource components, or
        // the indexing below throws.
        sources = GetComponents<AudioSource>();

        int trackNumber = PlayerPrefs.GetInt("currentAudioTrack", 0);
        if (trackNumber == 0)
        {
            PlayerPrefs.SetInt("currentAudioTrack",1);
            sources[0].clip = Resources.Load<AudioClip>("Audio/menu1");
            sources[1].clip = Resources.Load<AudioClip>("Audio/game1");
        }
        // This tests the value read before the first branch wrote 1, so only one pair loads per
        // launch. A stored value other than 0 or 1 loads neither pair and plays whatever clips are
        // already assigned.
        if (trackNumber == 1)
        {
            PlayerPrefs.SetInt("currentAudioTrack", 0);
            sources[0].clip = Resources.Load<AudioClip>("Audio/menu3");
            sources[1].clip = Resources.Load<AudioClip>("Audio/game3");
        }
        sources[0].Play();
        sources[1].Play();
    }
	
	// Update is called once per frame
	void Update () {
        scene = SceneManager.GetActiveScene();
        if (scene.name.Equals("Select"))
        {
            fromStartToGame();
        }
        if (scene.name.Equals("Startscreen") || scene.name.Equals("Startscreen 2"))
        {
            fromGameToStart();
        }
    }




    public void fromStartToGame()
    {
        // Volume moves by delta each frame, so at 0.02 a full fade takes about 50 frames. Float
        // steps may miss 0 or 1 exactly and step past them, which the clamps below correct.
        if (sources[0].volume != 0)
        {
            sources[0].volume -= delta;
        }
        if (sources[1].volume != 1)
        {
            sources[1].volume += delta;
        }
        if (sources[0].volume < 0)
        {
            sources[0].volume = 0;
        }
        if (sources[1].volume > 1)
        {
            sources[1].volume = 1;
        }
    }

    public void fromGameToStart()
    {
        if (sources[1].volume != 0)
        {
            sources[1].volume -= delta;
        }
        if (sources[0].volume != 1)
        {
            sources[0].volume += delta;
        }
        if (sources[1].volume < 0)
        {
            sources[1].volume = 0;
        }
        if (sources[0].volume > 1)
        {
            sources[0].volume = 1;
        }
    }
    }
