/*
 * Plays background music, sound effects and voice clips picked by name or index from clip arrays
 * set on the component, each kind on its own AudioSources created in Start. Music uses a single
 * source, so a new track replaces the old one. Effects and voices each rotate over sixteen
 * sources, so several can overlap. Each frame, Update copies the shared SoundVolume mute flag and
 * per-kind levels onto all sources, so the volume setters only change that object and take effect
 * on the next frame.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    //BGMファイル
    public AudioClip[] BGM;
    //SEファイル
    public AudioClip[] SE;
    public AudioClip[] Voice;
    //BGMはsource1つで対応
    private AudioSource BGM_source;
    //SEはsourceを複数用意
    private AudioSource[] SE_sources = new AudioSource[16];
    //Voiceはsourceをを複数用意
    private AudioSource[] Voice_sources = new AudioSource[16];

    //音量ボリューム
    public SoundVolume volume = new SoundVolume();

    //BGM、SE、Voiceを管理
    //  ３つのパブリック変数で対応したファイルを指定
    //  名前か番号で再生

    // Use this for initialization
    public void Start()
    {
        //BGM、SE、ボイス用のAudioSourceを作成
        BGM_source = gameObject.AddComponent<AudioSource>();

        //SE
        for (int i = 0; i < SE_sources.Length; i++)
        {
            SE_sources[i] = gameObject.AddComponent<AudioSource>();
        }

       //Voice
        for (int i = 0; i < Voice_sources.Length; i++)
        {
            Voice_sources[i] = gameObject.AddComponent<AudioSource>();
        }
    }

    //全てのサウンド音量更新
    public void Update()
    {
        //bgm
        BGM_source.mute = volume.Mute;
        BGM_source.volume = volume.BGM;

        //se
        foreach (AudioSource se in SE_sources)
        {
            se.mute = volume.Mute;
            se.volume = volume.SE;
        }

        //voice
        foreach (AudioSource voice in Voice_sources)
        {
            voice.mute = volume.Mute;
            voice.volume = volume.Voice;
        }
    }

    //名前指定で再生
    public void PlayBGM(string name, bool repeat)
    {
        int i;
        for (i = 0; i < BGM.Length; i++)
        {
            // Null slots, such as one emptied by ChangeClip when a load fails, are skipped, and
            // the first clip whose name matches wins.
            if (BGM[i] != null && BGM[i].name == name)
            {
                break;
            }
        }
        // The loop only reaches the array length without breaking when no clip matched.
        if (i == BGM.Length)
        {
            Debug.Log(name + " is not found");
            return;
        }
        //同じファイルなら停止しない
        if (BGM_source.clip == BGM[i])
        {
            return;
        }
        // Asking for the track already loaded returned early above, so it keeps playing without
        // restarting; otherwise the old track is stopped before the clip and loop flag are
        // swapped.
        BGM_source.Stop();
        BGM_source.clip = BGM[i];
        BGM_source.loop = repeat;
        BGM_source.Play();
    }

    //番号指定で再生
    public void PlayBGM(int no, bool repeat)
    {
        //同じファイルなら停止しない
        if (BGM_source.clip == BGM[no])
        {
            return;
        }

        BGM_source.Stop();
        BGM_source.clip = BGM[no];
        BGM_source.loop = repeat;
        BGM_source.Play();
    }

    //BGM停止
    public void StopBGM()
    {
        BGM_source.Stop();
        // Clearing the clip makes ResumeBGM do nothing and lets a later PlayBGM of the same track
        // start it again instead of returning early.
        BGM_source.clip = null;
    }

    //BGM一時停止
    public void PauseBGM()
    {
        if (BGM_source.isPlaying)
        {
            BGM_source.Pause();
        }
    }

    //BGM再生再開
    public void ResumeBGM()
    {
        //initialize前
        if (BGM_source.clip == null)
        {
            // A null clip means no track was started yet or StopBGM ran, so there is nothing to
            // resume.
            return;
        }
        if (!BGM_source.isPlaying)
        {
            BGM_source.Play();
        }
    }

    //BGM Clip変更
    public void ChangeClip(int no, string filename)
    {
        // The as cast leaves the slot null when the resource is missing or is not an AudioClip;
        // PlayBGM by name skips such slots.
        BGM[no] = Resources.Load(filename) as AudioClip;
    }

    //SE再生（名前指定、再生中でないsourceで鳴らす）
    public void PlaySE(string name)
    {
        int i;
        for (i = 0; i < SE.Length; i++)
        {
            if (SE[i].name == name)
                break;
        }
        if (i == SE.Length)
        {
            Debug.Log(name + "is not found");
            return;
        }
        // Uses the first idle source; if all sixteen are busy, the effect is dropped without any
        // message.
        foreach (AudioSource se in SE_sources)
        {
            if (!se.isPlaying)
            {
                se.clip = SE[i];
                se.loop = false;
                se.Play();
                return;
            }
        }
    }

    //SE停止
    public void StopSE()
    {
        foreach (AudioSource se in SE_sources)
        {
            se.Stop();
            se.clip = null;
        }
    }

    //Voice再生
    public void PlayVoice(string name)
    {
        int i;

        for (i = 0; i < Voice.Length; i++)
        {
            if (Voice[i].name == name)
                break;
        }
        if (i == Voice.Length)
        {
            Debug.Log(name + "is not found");
            return;
        }
        foreach (AudioSource voice in Voice_sources)
        {
            if (!voice.isPlaying)
            {
                voice.clip = Voice[i];
                voice.loop = false;
                voice.Play();
                return;
            }
        }
    }

    //Voice停止
    public void StopVoice(string name)
    {
        foreach (AudioSource voice in Voice_sources)
        {
            // Only playing sources are checked, and every one whose clip name matches is stopped,
            // so overlapping copies of the same voice all end.
            if (voice.isPlaying && voice.clip.name == name)
            {
                voice.Stop();
                voice.clip = null;
            }
        }
    }

    //Voice全ストップ
    public void StopVoiceAll()
    {
        foreach (AudioSource voice in Voice_sources)
        {
            if (voice.isPlaying)
            {
                voice.Stop();
                voice.clip = null;
            }
        }
    }

    //BGM、SE音量変更
    public void SetVolume(int bgm, int se)
    {
        // The formula reduces to level times 0.25, so 4 gives 1.0, 2 gives 0.5 and 0 gives
        // silence; the two setters below use the same mapping.
        volume.BGM = 1.0f - ((4 - bgm) * 0.25f);
        volume.SE = 1.0f - ((4 - se) * 0.25f);
    }
    public void SetBGMVolume(int bgm)
    {
        volume.BGM = 1.0f - ((4 - bgm) * 0.25f);
    }
    public void SetSEVolume(int se)
    {
        volume.SE = 1.0f - ((4 - se) * 0.25f);
    }
}
