/*
 * Runs one round of a tap game. Each tap on a full-screen button drives a tool sprite to the
 * tapped point, either down from above or in from the right, and then asks the selected hand about
 * that point. When the hand's IsRaycastLocationValid returns true, the tap costs points and one
 * health and leaves a blood mark. Otherwise the knife's sound plays, a splash is left, and points
 * may be awarded by zone and height. Awake builds the hands before Start reads the global game
 * type and either runs untimed or starts a per-second countdown coroutine. The round ends in
 * StopGame, reached when the countdown expires or when Update sees health at zero while the game
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class gameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the most recently awakened controller overwrites it.
    /// </summary>
    public static gameController inst;
    /// <summary>
    /// Chosen in Awake from handList by the global handNumber; every hit test in
    /// StartTweeningInstrument goes through it.
    /// </summary>
    public handhandler actualHand;
    public Camera cam;
    public Image enterImage;
    /// <summary>
    /// Its rect width and height are the range that mathPosition maps screen coordinates into, and
    /// its height sets the tool's resting spot above the play area.
    /// </summary>
    public RectTransform PerentTransform;
    /// <summary>
    /// Parent for marks left when a tap counts as a fail; all other marks go under PerentTransform.
    /// </summary>
    public RectTransform PerentTransformBlood;
    public RectTransform InstrumentRect;
    public RectTransform HammeRectTransform;
    public RectTransform cluchRect;
    public List<Sprite> bloodSPList;
    /// <summary>
    /// One entry per knife, indexed by knifeNumber through the properties below.
    /// </summary>
    [SerializeField] public List<splashStart> missSplash;

    /// <summary>
    /// Handle of the running TickTack countdown, kept so it can be stopped before another starts;
    /// null when none runs.
    /// </summary>
    Coroutine tickTackCoro;


    public RectTransform textFlyNoda;
    public GameObject badText;
    public GameObject goodText;

    /// <summary>
    /// Gates taps and hit resolution; set in Start for a known game type and cleared by StopGame.
    /// </summary>
    public bool gameStarted;

    

    /// <summary>
    /// Seconds left in a Limited round; TickTack lowers it by one per second and shows two digits,
    /// so 7 shows as "07".
    /// </summary>
    public float TimeGame;

    public Text textScore;
    public Text thisGameScores;
    /// <summary>
    /// This round's score, clamped at zero by RemoveScores; the global Scores moves by the same
    /// amounts.
    /// </summary>
    public double Score;
    public AudioSource src;
    public AudioClip FailAudioClip;
    public Text healthText;
    public GameObject TimerObject;
    public Text timerText;

    /// <summary>
    /// Filled in Awake in the order of objectSever's hand list, so handNumber indexes that same
    /// order.
    /// </summary>
    public List<handhandler> handList = new List<handhandler>();

    public bool isZoneImage;

    public Button screenNoda;
    
    public GameObject GameOverGameObject;
    
    public Text EndScore;
    public double downScore = 3;
    public double upScore = 1;
    /// <summary>
    /// Overwritten by healthLimit in Start; RemoveScores lowers it by one per fail and Update ends
    /// the game when it reaches exactly zero.
    /// </summary>
    public int health = 3;

    public delegate void delegateChangeZoneImage();

    public event delegateChangeZoneImage ZoneImageEvent;

    /// <summary>
    /// Raises ZoneImageEvent only when it has at least one subscriber.
    /// </summary>
    public void ZoneImageEventCall()
    {
        if (ZoneImageEvent != null) ZoneImageEvent();
    }

    /// <summary>
    /// These lookups index missSplash by knifeNumber, so missSplash needs an entry for every
    /// selectable knife.
    /// </summary>
    private Sprite spInstr
    {
        get { return missSplash[GlobalStats.GlobalObserver.inst.knifeNumber].instrSprite; }
    }

    private List<Sprite> massSplashActual
    {
        get { return missSplash[GlobalStats.GlobalObserver.inst.knifeNumber].spSplash; }
    }

    /// <summary>
    /// Picks a random splash on each read, so two reads can give different sprites.
    /// </summary>
    private Sprite spMiss
    {
        get { return massSplashActual.RandomElement(); }
    }

    private AudioClip Missclip
    {
        get { return missSplash[GlobalStats.GlobalObserver.inst.knifeNumber].clip; }
    }

    private void Awake()
    {
        inst = this;
        // Hands are placed from sibling index 3 upward, after the first three children of this
        // object's RectTransform.
        int i = 3;
        foreach (var handPrefab in objectSever.Instance.HandlList)
        {
            var hand = Instantiate(handPrefab.gameObject, GetComponent<RectTransform>());
            hand.GetComponent<RectTransform>().SetSiblingIndex(i);
            i += 1;
            handList.Add(hand.GetComponent<handhandler>());
        }

        // handNumber must be a valid index into handList or this throws.
        actualHand = handList[GlobalStats.GlobalObserver.inst.handNumber];
    }

    /// <summary>
    /// In Limited mode pausing stops the countdown and unpausing starts a new TickTack from the
    /// current TimeGame, so the part of a second already waited before the pause is not kept. In
    /// every mode it also pauses hand motion and hides the tap button so no taps arrive.
    /// </summary>
    public void PouseTimer(bool isPouse)
    {
        if (GlobalStats.GlobalObserver.inst.actualType.type == GlobalStats.GametypeEnum.Limited)
        {
            TimerObject.SetActive(!isPouse);

            if (tickTackCoro != null)
            {
                StopCoroutine(tickTackCoro);
                tickTackCoro = null;
            }

            if (!isPouse)
            {
                tickTackCoro = StartCoroutine(TickTack());
            }
        }

        MoveHandHandler.Instance.DOPouse(isPouse);
        screenNoda.gameObject.SetActive(!isPouse);
    }

    /// <summary>
    /// Restores health and round length from the global settings; it neither starts nor stops the
    /// countdown.
    /// </summary>
    public void ResetGameStats()
    {
        health = GlobalStats.GlobalObserver.inst.healthLimit;
        TimeGame = GlobalStats.GlobalObserver.inst.actualType.tymeInSeconds;
    }

    private void Start()
    {
        // For knifeNumber 4 the hammer replaces the inspector's instrument and starts out off
        // screen to the right.
        if (GlobalStats.GlobalObserver.inst.knifeNumber == 4)
        {
            InstrumentRect = HammeRectTransform;
            // A 0.001 second tween places the hammer off screen at the parent width plus the
            // tool's height plus 100.
            InstrumentRect.DOLocalMoveX(PerentTransform.rect.width + InstrumentRect.rect.height + 100, 0.001f);
        }
        else
        {
            // Other tools rest at x 0 and at 1.1 times the parent height, for example 1100 for a
            // height of 1000.
            InstrumentRect.localPosition = new Vector3(0,
                PerentTransform.rect.height + PerentTransform.rect.height / 10);
        }

        // healthLimit replaces the start value of 3, as it does in ResetGameStats.
        health = GlobalStats.GlobalObserver.inst.healthLimit;
        InstrumentRect.gameObject.SetActive(true);
        InstrumentRect.GetComponent<Image>().sprite = spInstr;
        // Every tap on the full-screen button starts one strike.
        screenNoda.onClick.AddListener(StartTweeningInstrument);


        // Without a game type, gameStarted stays false, so taps do nothing and Update never ends
        // the game.
        if (GlobalStats.GlobalObserver.inst.actualType == null) return;
        switch (GlobalStats.GlobalObserver.inst.actualType.type)
        {
            case GlobalStats.GametypeEnum.Infinity:
                gameStarted = true;
                break;
            case GlobalStats.GametypeEnum.Limited:
                TimerObject.SetActive(true);
                TimeGame = GlobalStats.GlobalObserver.inst.actualType.tymeInSeconds;
                if (tickTackCoro != null)
                {
                    StopCoroutine(tickTackCoro);
                    tickTackCoro = null;
                }

                tickTackCoro = StartCoroutine(TickTack());
                gameStarted = true;
                break;
            default:
                // Any type other than Infinity and Limited is rejected.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Counts TimeGame down by one each second while it is above zero, then ends the round.
    /// Example: TimeGame 3 shows "03", "02", "01", "00", then calls StopGame.
    /// </summary>
    IEnumerator TickTack()
    {
        timerText.text = TimeGame.ToString("00");
        while (TimeGame > 0)
        {
            yield return new WaitForSeconds(1);
            TimeGame -= 1;


            timerText.text = TimeGame.ToString("00");
        }

        timerText.text = TimeGame.ToString("00");
        
        
        StopGame();
    }


    /// <summary>
    /// Shows the final totals, blocks further taps, stops the countdown and shows the game-over
    /// panel. gameStarted is already false when health is set to 0, so Update does not call this
    /// again.
    /// </summary>
    private void StopGame()
    {

        textScore.text = GlobalStats.GlobalObserver.inst.Scores.ToString();
        thisGameScores.text = Score.ToString();
        EndScore.text = GlobalStats.GlobalObserver.inst.Scores.ToString();
        screenNoda.gameObject.SetActive(false);
        gameStarted = false;
        if (tickTackCoro != null)
        {
            StopCoroutine(tickTackCoro);
            tickTackCoro = null;
        }
        GameOverGameObject.SetActive(true);

        health = 0;
    }


    void Update()
    {
        
        // Refreshed every frame, so score changes made inside tween callbacks appear on the next
        // frame.
        textScore.text = GlobalStats.GlobalObserver.inst.Scores.ToString();
        thisGameScores.text = Score.ToString();

        if (health == 0 && gameStarted)
        {
            StopGame();
        }


        healthText.text = health.ToString();
    }


    /// <summary>
    /// Handles one tap. The mouse position is captured now, so the strike resolves at the tapped
    /// point even though the hit test runs later in a tween callback.
    /// </summary>
    void StartTweeningInstrument()
    {
        if (!gameStarted) return;
        // DOKill(true) completes the running tween and fires its callbacks, which resolve the
        // previous strike at its own captured point and start the return move. The second call
        // completes that return move before the new strike begins.
        InstrumentRect.DOKill(true);
        InstrumentRect.DOKill(true);
        var xM = Input.mousePosition.x;
        var yM = Input.mousePosition.y;
        // The tap position in screen pixels is scaled into the parent rect; see mathPosition.
        var x = mathPosition(Screen.width, Input.mousePosition.x, PerentTransform.rect.width);
        var y = mathPosition(Screen.height, Input.mousePosition.y, PerentTransform.rect.height);
        // Only knifeNumber 4 swings in from the right side. Every other value drops the tool from
        // above.
        if (GlobalStats.GlobalObserver.inst.knifeNumber != 4)
        {
            InstrumentRect.localPosition = new Vector3(x,
                PerentTransform.rect.height + PerentTransform.rect.height / 10);
            InstrumentRect.DOLocalMoveY(y, 0.2f).OnComplete(() =>
            {
                if (gameStarted)
                {
                    // A true result is treated as a fail; validZone and the zone name are used
                    // only on the non-fail path.
                    var fail = actualHand.IsRaycastLocationValid(new Vector2(xM, yM), cam, null);
                    var validZone = actualHand.getvalidezone(new Vector2(xM, yM), cam);
                    // The mark is created without a parent and then moved under the blood layer or
                    // the normal layer, depending on fail.
                    var obj = Instantiate(enterImage.gameObject);
                    obj.GetComponent<RectTransform>()
                        .SetParent(fail ? PerentTransformBlood : PerentTransform);
                    if (fail && gameStarted)
                    {
                        RemoveScores(x, y);
                        if (!SoundAndVibroControl.Instance.muteVibro)
                        {
                            Vibration.VibrateLib.Vibrate(100);
                        }

                        if (src.isPlaying) src.Stop();
                        src.clip = FailAudioClip;

                        if (!SoundController.Instance.muteSound)
                        {
                            src.Play();
                        }

                        obj.GetComponent<Image>().sprite = MyUtils.RandomElement(bloodSPList);
                        obj.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
                        // Blood marks get a random rotation and double scale.
                        obj.GetComponent<RectTransform>().localScale = new Vector3(2, 2, 1);
                    }
                    else if (gameStarted)

                    {
                        if (validZone)
                        {
                            AddScores(x, y, actualHand.getvalidezonename(new Vector2(xM, yM), cam));
                        }

                        if (src.isPlaying) src.Stop();
                        src.clip = Missclip;
                        if (!SoundController.Instance.muteSound)
                        {
                            src.Play();
                        }

                        obj.GetComponent<Image>().sprite = spMiss;
                        obj.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
                        // Miss splash scale depends on knifeNumber: 0.5 for 1, 3, 4 and 7, 0.9 for
                        // 5, and 1.2 otherwise.
                        if (GlobalStats.GlobalObserver.inst.knifeNumber == 1 ||
                            GlobalStats.GlobalObserver.inst.knifeNumber == 3 ||
                            GlobalStats.GlobalObserver.inst.knifeNumber == 4 ||
                            GlobalStats.GlobalObserver.inst.knifeNumber == 7)
                        {
                            obj.GetComponent<RectTransform>().localScale = new Vector3(.5f, .5f, 1);
                        }
                        else if (GlobalStats.GlobalObserver.inst.knifeNumber == 5)
                        {
                            obj.GetComponent<RectTransform>().localScale = new Vector3(.9f, .9f, 1);
                        }
                        else
                        {
                            obj.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1);
                        }
                    }

                    obj.GetComponent<RectTransform>()
                        .localPosition = new Vector3(x,
                        y, 0);
                }

                // The tool returns to its resting height whether or not the game is still running.
                InstrumentRect.DOLocalMoveY(PerentTransform.rect.height + PerentTransform.rect.height / 10, 0.2f);
            });
        }
        else
        {
            InstrumentRect.localPosition = new Vector3(PerentTransform.rect.width + InstrumentRect.rect.height + 100,
                y);
            // A zero-length move puts the tool right of the tapped x, offset by its height. The
            // 0.1 second swing to -90 degrees then resolves the strike.
            InstrumentRect.DOLocalMoveX(x + InstrumentRect.rect.height, 0).OnComplete(() =>
            {
                InstrumentRect.DOLocalRotate(new Vector3(0, 0, -90), .1f).OnComplete(() =>
                {
                    if (gameStarted)
                    {
                        var fail = actualHand.IsRaycastLocationValid(new Vector2(xM, yM), cam, null);
                        var validZone = actualHand.getvalidezone(new Vector2(xM, yM), cam);
                        var obj = Instantiate(enterImage.gameObject);
                        obj.GetComponent<RectTransform>()
                            .SetParent(fail ? PerentTransformBlood : PerentTransform);
                        if (fail && gameStarted)
                        {
                            RemoveScores(x, y);
                            if (!SoundAndVibroControl.Instance.muteVibro)
                            {
                                Vibration.VibrateLib.Vibrate(100);
                            }

                            if (src.isPlaying) src.Stop();
                            src.clip = FailAudioClip;

                            if (!SoundController.Instance.muteSound)
                            {
                                src.Play();
                            }

                            obj.GetComponent<Image>().sprite = bloodSPList.RandomElement();
                            obj.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
                            obj.GetComponent<RectTransform>().localScale = new Vector3(2, 2, 1);
                        }
                        else if (gameStarted)

                        {
                            if (validZone)
                            {
                                AddScores(x, y, actualHand.getvalidezonename(new Vector2(xM, yM), cam));
                            }

                            if (src.isPlaying) src.Stop();
                            src.clip = Missclip;
                            if (!SoundController.Instance.muteSound)
                            {
                                src.Play();
                            }

                            obj.GetComponent<Image>().sprite = spMiss;
                            obj.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
                            // Hammer misses use scale 1, unlike the per-knife scales on the other
                            // path.
                            obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                        }

                        obj.GetComponent<RectTransform>()
                            .localPosition = new Vector3(x,
                            y, 0);
                    }

                    // Snaps to -110 degrees, then slides back off screen to the right over 0.2
                    // seconds.
                    InstrumentRect.DOLocalRotate(new Vector3(0, 0, -110), 0).OnComplete(() =>
                    {
                        InstrumentRect.DOLocalMoveX(PerentTransform.rect.width + InstrumentRect.rect.height + 100,
                            0.2f);
                    });
                });
            });
        }
    }


    /// <summary>
    /// Awards points only when x is from 250 to 1000 inclusive. The zone collider's name picks the
    /// rule: names with "6p" or "1p" give 1, and "2p" to "5p" give 3, 2 or 1 by rising y bands, so
    /// lower taps earn more. Example: a "2p" zone at y 500 gives 2. A negative zone still shows
    /// "+0".
    /// </summary>
    void AddScores(double x, double y, int zone)
    {
        if (x >= 250 && x <= 1000)
        {
            int score = 0;
            if (zone >= 0)
            {
                // zone must be a valid index into listHandZones.
                var s = actualHand.listHandZones[zone].collider.gameObject.name;
                if (s.Contains("6p") || s.Contains("1p"))
                {
                    score = 1;
                }
                else if (s.Contains("2p"))
                {
                    if (y < 480)
                    {
                        score = 3;
                    }

                    if (y >= 480 && y < 540)
                    {
                        score = 2;
                    }

                    if (y >= 540)
                    {
                        score = 1;
                    }
                }
                else if (s.Contains("3p"))
                {
                    if (y < 500)
                    {
                        score = 3;
                    }

                    if (y >= 500 && y < 560)
                    {
                        score = 2;
                    }

                    if (y >= 560)
                    {
                        score = 1;
                    }
                }
                else if (s.Contains("4p"))
                {
                    if (y < 455)
                    {
                        score = 3;
                    }

                    if (y >= 455 && y < 490)
                    {
                        score = 2;
                    }

                    if (y >= 490)
                    {
                        score = 1;
                    }
                }
                else if (s.Contains("5p"))
                {
                    if (y < 290)
                    {
                        score = 3;
                    }

                    if (y >= 290 && y < 320)
                    {
                        score = 2;
                    }

                    if (y >= 320)
                    {
                        score = 1;
                    }
                }
            }


            Score += score;

            GlobalStats.GlobalObserver.inst.Scores += score;
            var rect = Instantiate(goodText, textFlyNoda).transform as RectTransform;
            rect.GetComponent<Text>().text = "+" + score;
            rect.localPosition = new Vector3((float) x, (float) y);
            rect.GetComponent<textDestroyer>().StartDestoy();
        }
    }

    void RemoveScores(double x, double y)
    {
        // The penalty grows as y falls: 4 below 280, 3 below 500, 2 below 580 and 1 from 580 up,
        // while a negative y gives 0. Example: Score 2 and y 300 give a penalty of 3, so Score
        // clamps to 0 and the label reads "-3".
        var rect = Instantiate(badText, textFlyNoda).transform as RectTransform;
        var YDel = 0;
        if (y >= 0 && y < 280)
        {
            YDel = 4;
        }

        if (y >= 280 && y < 500)
        {
            YDel = 3;
        }

        if (y >= 500 && y < 580)
        {
            YDel = 2;
        }

        if (y >= 580)
        {
            YDel = 1;
        }

        if ((Score - YDel) < 0)
        {
            Score = 0;
        }
        else
        {
            Score -= YDel;
        }

        if ((GlobalStats.GlobalObserver.inst.Scores - YDel) < 0)
        {
            GlobalStats.GlobalObserver.inst.Scores = 0;
        }
        else
        {
            GlobalStats.GlobalObserver.inst.Scores -= YDel;
        }

        // Health drops on every call, even when the penalty is zero.
        health -= 1;
        rect.GetComponent<Text>().text = "-" + YDel;
        rect.localPosition = new Vector3((float) x, (float) y);
        rect.GetComponent<textDestroyer>().StartDestoy();
    }


    void click()
    {
    }

    /// <summary>
    /// Turns pos into a percentage of max, then applies that percentage to actualCord. Example: max
    /// 1080, pos 540 and actualCord 720 give p 50 and return 360. A max of zero yields a non-finite
    /// result.
    /// </summary>
    private float mathPosition(float max, float pos, float actualCord)
    {
        var p = 100 / max * pos;
        return actualCord / 100 * p;
    }
}

/// <summary>
/// Per-knife assets: miss splash sprites, the miss sound and the sprite shown on the instrument.
/// </summary>
[Serializable]
public class splashStart
{
    public List<Sprite> spSplash;
    public AudioClip clip;
    public Sprite instrSprite;
}
