/*
 * Copies the inspector AudioSources into static fields in Awake so that any class can play them;
 * they stay null until that Awake has run. MainBgmFlag tracks whether the main BGM has been
 * started.
 */
using UnityEngine;

public class SoundMng : MonoBehaviour
{
    public AudioSource MainBGM;
    public AudioSource RsltBGM;
    public AudioSource Ok;
    public AudioSource Ng;
    public AudioSource Click;
    public static AudioSource mainBGM;
    public static AudioSource rsltBGM;
    public static AudioSource ok;
    public static AudioSource ng;
    public static AudioSource click;
    public static bool MainBgmFlag;

    void Awake()
    {
        mainBGM = MainBGM;
        rsltBGM = RsltBGM;
        ok = Ok;
        ng = Ng;
        click = Click;
    }
}
