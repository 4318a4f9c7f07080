/*
 * Scrolls this object's children backwards along their local x axis. The speed decays toward zero
 * every frame and is boosted by up to 30% while Fish.ZPosition is above -0.1. A child whose world
 * z reaches -9 jumps 22.5 forward and gets a random material and size, so the strip repeats
 * endlessly.
 */
using UnityEngine;

public class Terrain : MonoBehaviour
{
    public static Terrain Instance;
    public Transform[] list;
    public Material[] mats;
    private float _speed;
    private float _mul = 1f;

    public static float Speed
    {
        get { return Instance._speed; }
        // Stored halved: setting 4 gives _speed 2, and the getter then returns 2.
        set { Instance._speed = value * 0.5f; }
    }

    void Awake()
    {
        Instance = this;
        list = new Transform[transform.childCount];
        int count = 0;
        foreach (Transform t in transform)
        {
            list[count] = t;
            count++;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Fish.ZPosition > -0.1f) _mul = Mathf.Lerp(_mul, 1.3f, Time.deltaTime);
        else _mul = Mathf.Lerp(_mul, 1f, Time.deltaTime);
        if (_speed * _mul > 0)
        {
            _speed = Mathf.Lerp(_speed, 0f, Time.deltaTime * 2f);
            for (int i = 0; i < list.Length; i++)
            {
                list[i].Translate(-_speed * _mul * Time.deltaTime, 0, 0);

                if (list[i].position.z <= - 9.0f)
                {
                    Vector3 v = list[i].position;
                    v.z += 22.5f;
                    list[i].position = v;

                    // Child 0 picks mats 0 or 1 and the others pick 2 or 3, because integer
                    // Random.Range excludes its upper bound.
                    if (i == 0)
                        list[i].renderer.material = mats[Random.Range(0, 2)];
                    else
                        list[i].renderer.material = mats[Random.Range(2, 4)];

                    Vector3 s = list[i].localScale;
                    s.y = Random.Range(0.2f, 0.6f);
                    s.z = Random.Range(0.23f, 0.35f);
                    list[i].localScale = s;
                }
            }
        }
    }
}
