using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; effects play only while Sound is 1.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource musicSource;
    public AudioSource efxSource;
    public AudioClip Click;
    public AudioClip Scroll;
    public AudioClip PullGun;
    public AudioClip BuildGun;
    public AudioClip UpGrade;
    public AudioClip SellGun;
    public AudioClip VictoryClip;
    /// <summary>
    /// The kill sound of each kind of enemy, by MoveEnemy.indexSound.
    /// </summary>
    public AudioClip[] EnemySounds;

    void Awake()
    {
        instance = this;
    }

    public void PlaySingle(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            efxSource.PlayOneShot(clip);
        }
    }
    public void ButtonOnclick() { PlaySingle(Click); }
    public void OnClick_btnScroll() { PlaySingle(Scroll); }
    public void PullGun_Sound() { PlaySingle(PullGun); }
    public void BuildGunSound() { PlaySingle(BuildGun); }
    public void UpGradeSound() { PlaySingle(UpGrade); }
    public void SellGunSound() { PlaySingle(SellGun); }
    public void Victory_Sound() { PlaySingle(VictoryClip); }
    public void RandomEnemySound(int indexSound) { PlaySingle(EnemySounds[indexSound]); }
}
