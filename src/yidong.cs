/*
 * Slides a UI element from the kaishidian point to where it was placed, at speed units a second,
 * optionally playing music on arrival. Start records both positions and the normalized direction
 * between them; OnEnable restarts the slide on later enablings.
 */
using UnityEngine;
using System.Collections;

public class yidong : MonoBehaviour
{
    public RectTransform kaishidian;
    public bool shang;
    public float speed = 10;
    public bool ismusic;
    public AudioClip music;

    private Vector3 mypos;
    private Vector3 kaishipos;
    private Vector3 dir;
    private RectTransform mytran;
    private AudioSource audiosource;

    // Use this for initialization
    void Start()
    {
        if (ismusic)
        {
            audiosource = GetComponent<AudioSource>();
        }
        mytran = GetComponent<RectTransform>();
        mypos = mytran.position;
        kaishipos = kaishidian.position;
        dir = mypos - kaishipos;
        dir.Normalize();
        mytran.position = kaishipos;
        StartCoroutine("wait");
    }
    private void OnEnable()
    {
        // mytran is null on the first enabling because OnEnable runs before Start, so only Start
        // launches that first slide.
        if (mytran != null)
        {
            mytran.position = kaishipos;
            StartCoroutine("wait");
        }
    }
    IEnumerator wait() {
        yield return null;
        while (true) {
            mytran.position += dir * speed * Time.deltaTime;
            // Arrival is tested on y alone: with shang set it ends once y rises above mypos.y,
            // otherwise once it falls below, and the element is then placed exactly on mypos.
            if (shang)
            {
                if (mytran.position.y > mypos.y)
                {
                    if (ismusic)
                    {
                        StartCoroutine("yinyuebofang");
                    }
                    mytran.position = mypos;
                    break;
                }
            }
            else
            {
                if (mytran.position.y < mypos.y)
                {
                    if (ismusic)
                    {
                        StartCoroutine("yinyuebofang");
                    }
                    mytran.position = mypos;
                    break;
                }
            }
            yield return null;
        }
    }
    IEnumerator yinyuebofang() {
        audiosource.clip = music;
        audiosource.Play();
        yield return new WaitForSeconds(music.length);
    }
}
