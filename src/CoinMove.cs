/*
 * Moves one coin from where it spawns to a named goal object, then removes it. The first Update
 * calls Init, which finds the goal and starts a chain of DOTween tweens: three shrinking jumps
 * while the coin spins, then a curved flight to the goal while it shrinks. On arrival, finish is
 * invoked unless ForceFinish already ran, and the coin is removed from coinManager. It then grows
 * and fades before destroying itself. AddCoin and AddKuji grant money or a lottery ticket and play
 * a sound unless the coin was force-finished.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class CoinMove : MonoBehaviour
{
    public Image image;
    public string goalObjectName;

    private GameObject goalObject;

    /// <summary>
    /// Holds the five waypoints for the final DOPath: the start, a random point near the start, a
    /// random point near the goal, a jittered point near the goal, and the goal itself. They are
    /// filled in only after the last jump ends.
    /// </summary>
    Vector3[] _bezierControllPos = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero};
    private static readonly float _bezierControllDistance = 250.0f;

    public UnityEvent finish;
    /// <summary>
    /// ForceFinish sets this so the path callback does not invoke finish a second time and the
    /// reward handlers skip their sound.
    /// </summary>
    private bool isForceFinish = false;

    /// <summary>
    /// Init runs from Update rather than Start, and this flag limits it to the first frame.
    /// </summary>
    private bool isInitialized;

    // Use this for initialization

    void Start()
    {
    }

    /// <summary>
    /// A point 250 units from aBasePos in a random direction.
    /// </summary>
    public Vector3 CalcBezierControllPos(Vector3 aBasePos)
    {
        // The angle covers a full circle and the offset lies in the XY plane, so z stays
        // unchanged. For example, rad = 0 gives aBasePos + (250, 0, 0).
        float rad = Random.Range(0.0f, 2.0f * Mathf.PI);
        return aBasePos + new Vector3(_bezierControllDistance * Mathf.Cos(rad), _bezierControllDistance * Mathf.Sin(rad), 0.0f);
    }
      
    // Update is called once per frame
    void Update()
    {
        if (!isInitialized)
        {
            Init();
        }
    }

    void Init()
    {
        // GameObject.Find only sees active objects, and the .gameObject access throws on null, so
        // the goal must exist and be active on the coin's first frame.
        goalObject = GameObject.Find(goalObjectName).gameObject;
        // Sets z to 0 so the jumps and the path, whose offsets all have z 0, stay in one plane.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);

        // The first jump's horizontal offset is 20 to 50 units, flipped to the left about half the
        // time.
        float randomPos = Random.Range(20f, 50f);
        if (Random.Range(0f, 100f) < 50f)
        {
            randomPos = randomPos * -1;
        }
        float randomTime = Random.Range(0.2f, 0.5f);

        // Jump height drops to 80 percent after each bounce, for example 150, then 120, then 96.
        int jumpPower = Random.Range(80, 200);

        // Spins the coin around Y in 0.4 s loops. The handle is kept so the spin can be stopped
        // when the bounces end.
        var tw = this.transform.DOLocalRotate(new Vector3(0, 360, 0), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(100);

        this.transform.DOJump(this.transform.position + new Vector3(randomPos, -10, 0), jumpPower, 1, randomTime).SetEase(Ease.Linear).OnComplete(()=>{

            jumpPower = (int)(jumpPower * 0.8f);

			float randomPos2 = Random.Range(20f, 50f);
			if (Random.Range(0f, 100f) < 50f)
			{
                randomPos2 *= -1;
			}

            // Each jump starts only in the previous jump's OnComplete. Offsets are added to where
            // the last jump landed, so horizontal drift builds up across bounces.
            this.transform.DOJump(this.transform.position + new Vector3(randomPos+ randomPos2, -20, 0), jumpPower, 1, randomTime + 0.1f).SetEase(Ease.Linear).OnComplete(()=>{
                
                jumpPower = (int)(jumpPower * 0.8f);

                this.transform.DOJump(this.transform.position + new Vector3(randomPos + randomPos2 + Random.Range(-50f, 50f), -20, 0), jumpPower, 1, randomTime + 0.2f).SetEase(Ease.Linear).OnComplete(()=>{

                    // Stops the spin and resets rotation so the coin flies upright.
                    tw.Kill();
                    this.transform.rotation = Quaternion.identity;

                    _bezierControllPos[0] = this.transform.position;
                    _bezierControllPos[1] = CalcBezierControllPos(this.transform.position);
                    _bezierControllPos[2] = CalcBezierControllPos(this.goalObject.gameObject.transform.position);
                    // Shifts the goal by up to 100 units on x and y, so coins take different
                    // curves yet still end exactly on the goal.
                    _bezierControllPos[3] = this.goalObject.gameObject.transform.position + new Vector3(Random.Range(-100.0f, 100.0f), Random.Range(-100.0f, 100.0f), 0.0f);
                    _bezierControllPos[4] = this.goalObject.gameObject.transform.position;

                    this.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1.0f).SetEase(Ease.InCirc);
                    // Catmull-Rom passes through every waypoint, and the 1 s shrink to half size
                    // runs alongside it.
                    this.transform.DOPath(_bezierControllPos, 1.0f, PathType.CatmullRom).SetEase(Ease.InOutCirc).
                    OnComplete(()=>{

                        if (!isForceFinish)
                        {
                            finish.Invoke();
                        }
                        UniqueObject<coinManager>.instance.Remove(this.gameObject);

                        this.transform.DOScale(new Vector3(2, 2, 2), 0.5f).SetEase(Ease.Linear);

                        // Fades the image alpha to 0 over 0.5 s while the coin scales up. The
                        // object is destroyed only when the fade completes.
                        DOTween.ToAlpha(() => image.color,
                                color => image.color = color, 0f, 0.5f).SetEase(Ease.Linear).OnComplete(()=>{

                                Destroy(this.gameObject);
                                });

                    });

                });
            });

        });
        isInitialized = true;
    }

    public void AddCoin()
    {
        UniqueObject<GameManager>.instance.AddMoneyFromCoin();
        // Money is still added after ForceFinish; only the sound is skipped.
        if (!isForceFinish)
        {
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.MONEY);
        }
    }

    public void AddKuji()
    {
        UniqueObject<GameManager>.instance.AddLotteryTicketFromCoin();
        if (!isForceFinish)
        {
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.REWARD);
        } 
    }

    /// <summary>
    /// Ends the coin at once. finish is invoked here, and the flag stops the path callback from
    /// invoking it again.
    /// </summary>
    public void ForceFinish()
    {
        isForceFinish = true;
        finish.Invoke();
        Destroy(this.gameObject);
    }
}
