/*
 * Exposes its audio operations by string name through Addfunction, each taking one object argument
 * cast to the expected type. LoadMusic fills audioclip from mainM or sceneM, AddMusic puts a new
 * AudioSource on a GameObject under an incrementing id, and the play, pause and volume calls look
 * sources up by that id; PlayMusic's clip index refers to the list loaded last.
 */
using UnityEngine;
using System.Collections.Generic;

public class Soundmanagement : Entrust
{
    public string[] mainM;
    public string[] sceneM;
    private List<AudioClip> audioclip = new List<AudioClip>();
    private Dictionary<int, AudioSource> audiosour= new Dictionary<int, AudioSource>();
    private float vl=1;
    private void Awake()
    {
        Addfunction("AddMusic",b=>AddMusic(b));
        Addfunction("LoadMusic", b => LoadMusic((bool)b));
        Addfunction("PlayMusic", b => { keyid a = (keyid)b;PlayMusic(a.key,a.id); });
        Addfunction("SetMNull", b => SetMNull((int)b));
        Addfunction("ResetMusic", b => ResetMusic((bool)b));
        Addfunction("Volume", b => Volume((float)b));
        Addfunction("Pause",b=>Pause((int)b));
        Addfunction("Play",b=>Play((int)b));
    }
    void Start()
    {
    }
    //加音乐片段
    private void LoadMusic(bool M)
    {
        // Clearing first keeps indexes counting from 0 in the chosen list; a name missing from
        // Resources adds a null entry, so positions still line up with the names.
        audioclip.Clear();
        if (M)
        {
            foreach (string name in mainM)
            {
                audioclip.Add((AudioClip)Resources.Load(name, typeof(AudioClip)));
            }
        }
        else
        {
            foreach (string name in sceneM)
            {
                audioclip.Add((AudioClip)Resources.Load(name, typeof(AudioClip)));
            }
        }
    }
    //加音乐
    private void AddMusic(object obj)
    {
        AddMC K = (AddMC)obj;
        // Pre-increments the shared counter in data, so each call takes an id one above the
        // previous one.
        K.id = ++Singleton<data>.Instance.MusID;
        AudioSource a = K.obj.AddComponent<AudioSource>();
       a.volume = vl;
        audiosour.Add(K.id, a);
    }
    //改变音量大小
    private void Volume(float volume)
    {
        vl = volume;
        // Keys are copied because entries are removed inside the loop; a source whose component
        // was destroyed compares equal to null and is dropped.
        List<int> keyCol = new List<int>(audiosour.Keys);
        foreach (int b in keyCol)
        {
            if (audiosour[b] == null)
            {
                audiosour.Remove(b);
            }
            else
            {
                audiosour[b].volume = volume;
            }
        }
    }
    //移除音乐
    private void RemoveMus(int key)
    {
        Debug.Log(key);
        Destroy(audiosour[key]);
        audiosour.Remove(key);
    }
    //音乐片段清理
    private void SetMNull(int key)
    {
        // Clears the clip and forgets the key but leaves the AudioSource component on its object.
        audiosour[key].clip = null;
        audiosour.Remove(key);
    }
    //重置音乐
    private void ResetMusic(bool M)
    {
        // Clips are paired with names by position; only those whose name matches are unloaded, and a
        // clip missing from Resources is null and skipped.
        int i = 0;
        if (M)
        {
            foreach (AudioClip name in audioclip)
            {
                if (i < mainM.Length)
                {
                    if (name != null && name.name == mainM[i])
                    {
                        Resources.UnloadAsset(name);
                    }
                    i++;
                }
            }
        }
        else
        {
            foreach (AudioClip name in audioclip)
            {
                if (i < sceneM.Length)
                {
                    if (name != null && name.name == sceneM[i])
                    {
                        Resources.UnloadAsset(name);
                    }
                    i++;
                }
            }
        }
    }
    //播放音乐
    public void PlayMusic(int key,int Mid)
    {
        AudioSource a = audiosour[key];
        if (a.isPlaying)
        {
            a.Stop();
        }
        // An unknown key throws KeyNotFoundException, and Mid must index the current audioclip
        // list.
        a.clip = audioclip[Mid];
        a.Play();
    }
    //暂停
    public void Pause(int key)
    {
        audiosour[key].Stop();
    }
    //开始
    public void Play(int key)
    {
        audiosour[key].Play();
    }
}
