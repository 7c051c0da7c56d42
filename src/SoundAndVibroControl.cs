/*
 * These settings buttons control sound, vibration and buying one extra life during play. The sound
 * mute state is owned by SoundController and mirrored here on src's volume and the sound button
 * sprite. Vibration mute is stored in PlayerPrefs under "vibro_mute", and every read or write of
 * muteVibro also refreshes the vibro button sprite. Start wires the three buttons and shows the
 * life price from GlobalObserver.
 */
using GlobalStats;
using UnityEngine;
using UnityEngine.UI;

public class SoundAndVibroControl : MonoBehaviour
{
    public static SoundAndVibroControl Instance;
    public AudioSource src;
    public Button vibro;
    public Button sound;
    public Button health;
    public Sprite SoundMute;
    public Sprite SoundNotMute;
    public Sprite VibroMute;
    public Sprite VibroNotMute;
    public Text healthPrice;

    /// <summary>
    /// Buying works only while a game is running, and outside a game a press just plays the click.
    /// The scores check comes first, so a short balance shows the toast even when health is already
    /// full. For example, with cost 30, Scores 100, health 2 and limit 3, the result is Scores 70
    /// and health 3. A second press then spends nothing.
    /// </summary>
    public void AddHealth()
    {
        SoundController.Instance.Play("click");
        var coast = GlobalObserver.inst.getCoast(coastType.health);
        if (gameController.inst.gameStarted)
        {
            if (GlobalObserver.inst.Scores >= coast)
            {
                if (gameController.inst.health < GlobalObserver.inst.healthLimit)
                {
                    GlobalObserver.inst.Scores -= coast;
                    gameController.inst.health += 1;
                    SoundController.Instance.Play("recover");
                }
            }
            else
            {
                NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("toast_health"));
            }
        }
    }

    /// <summary>
    /// Even a read has side effects: it seeds "False" when the key is missing and sets the vibro
    /// sprite. The vibro button and both sprites must therefore be assigned before any access.
    /// </summary>
    public bool muteVibro
    {
        get
        {
            if (PlayerPrefs.HasKey("vibro_mute"))
            {
                var res = bool.Parse(PlayerPrefs.GetString("vibro_mute"));
                setSpVibro(res);
                return res;
            }

            PlayerPrefs.SetString("vibro_mute", false.ToString());
            setSpVibro(false);
            return false;
        }
        set
        {
            setSpVibro(value);
            PlayerPrefs.SetString("vibro_mute", value.ToString());
        }
    }

    private void setSpVibro(bool isMute)
    {
        vibro.GetComponent<Image>().sprite = isMute ? VibroMute : VibroNotMute;
    }

    private void setSpSound(bool isMute)
    {
        src.volume = isMute ? 0 : 1;
        sound.GetComponent<Image>().sprite = isMute ? SoundMute : SoundNotMute;
    }

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        setSpSound(SoundController.Instance.muteSound);
        // The value is discarded; the read only brings the vibro sprite in line with the stored
        // state.
        _ = muteVibro;
        health.onClick.AddListener(() => { AddHealth(); });
        vibro.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            // The toggle reads the stored state, flips it and writes it back, and the setter
            // updates the sprite.
            muteVibro = !muteVibro;
        });
        sound.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            // SoundController's setter stores the flag and applies it to its own sources.
            // setSpSound then applies it to src and the button here.
            SoundController.Instance.muteSound = !SoundController.Instance.muteSound;
            setSpSound(SoundController.Instance.muteSound);
        });


        healthPrice.text = GlobalObserver.inst.getCoast(coastType.health).ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
