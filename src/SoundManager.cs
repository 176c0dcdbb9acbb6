using UnityEngine;

public class SoundManager : UniqueObject<SoundManager>
{
    public AudioClip[] seClips; //SoundData.SE の順
    public AudioClip[] bgmClips; //SoundData.BGM の順

    private AudioSource bgmSource;
    private AudioSource seSource;
    private bool isBGMPlay = true;
    private bool isSEPlay = true;

    protected override void OnAwake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        seSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        // オプション画面で保存した設定を引き継ぐ
        if (UniqueObject<SaveManager>.instance.HasKey("isBGMPlay"))
        {
            UniqueObject<SaveManager>.instance.Read("isBGMPlay", ref isBGMPlay);
        }
        if (UniqueObject<SaveManager>.instance.HasKey("isSEPlay"))
        {
            UniqueObject<SaveManager>.instance.Read("isSEPlay", ref isSEPlay);
        }
    }

    public void PlaySE(SoundData.SE se)
    {
        if (isSEPlay)
        {
            seSource.PlayOneShot(seClips[(int)se]);
        }
    }

    public void PlayBGM(SoundData.BGM bgm, bool loop)
    {
        if (isBGMPlay)
        {
            bgmSource.clip = bgmClips[(int)bgm];
            bgmSource.loop = loop;
            bgmSource.Play();
        }
    }

    public void OnBGM()
    {
        isBGMPlay = true;
    }

    public void OffBGM()
    {
        isBGMPlay = false;
        bgmSource.Stop();
    }

    public void OnSE()
    {
        isSEPlay = true;
    }

    public void OffSE()
    {
        isSEPlay = false;
    }
}
