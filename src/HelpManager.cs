/*
 * ヘルプ画面
 * */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Paged help view that slides 640 units per page. nowPage sets the target position, taps or swipes
/// change nowPage, and reaching zukanPageMax destroys the view. In the main scene without the
/// option canvas, it first starts the tutorial story.
/// </summary>
public class HelpManager : MonoBehaviour
{
    Vector2 touchPosition = Vector2.zero;
    Vector2 touchStartPosition = Vector2.zero; //タッチ開始時座標格納用

    /// <summary>
    /// OnEnable overwrites this field, setting 1 without Canvas-option and 5 with it, so the
    /// inspector value is not kept.
    /// </summary>
    public int zukanPageMax = 3; //図鑑ページ数
    private int nowPage; //今たっち中のページ
    private bool isSwipe;
    private float moveTime = 0.25f;//1ページ移動にかかる時間
    /// <summary>
    /// Recomputed every frame from the remaining distance, so the slide eases out as the view nears
    /// its page.
    /// </summary>
    private float moveSpeed;//移動の速度
    private bool isStartPosition;
    private SoundManager soundManagerScript;

    //滑らないで押しただけと判断する範囲
    const float swipeRange = 50;

    public GameObject lasePage;
    // Use this for initialization
    void Start()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE);   // ページ送りのSE
    }

    void OnEnable()
    {
        // Without an active Canvas-option, the view is a one-page tutorial starting at page 0.
        // From options it has five pages, and nowPage keeps its previous value.
        if (GameObject.Find("Canvas-option") == null)
        {
            nowPage = 0;
            zukanPageMax = 1;
            lasePage.gameObject.SetActive(false);
        }
        else
        {
            zukanPageMax = 5;
            lasePage.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePage();
    }

    public void UpdatePage() //ページの移動
    {
        Vector3 fromPosition = transform.localPosition; //現在地情報
        // Page n sits at x = -640n, so page 2 targets -1280.
        Vector3 toPosition = new Vector3(nowPage * -640, 0, transform.localPosition.z); //目的地情報
        var delta = Time.deltaTime;
        // With delta capped at 0.02 s, each frame moves at most 8 percent of the remaining
        // distance (distance / 0.25 × 0.02), so a long frame cannot overshoot. For example, 640
        // units away moves 51.2.
        delta = Mathf.Min(0.02f, delta);
        moveSpeed = Vector3.Distance(toPosition, fromPosition) / moveTime;

        Vector3 direction = toPosition - fromPosition;
        direction.Normalize();
        fromPosition += direction * moveSpeed * delta;

        // Releases are acted on only when the view is within swipeRange of its target, so input
        // during a slide is ignored.
        if (Vector3.Distance(fromPosition, toPosition) < swipeRange)
        {
            isStartPosition = true;
        }
        else
        {
            isStartPosition = false;
        }


        // Snaps to the target when under one unit away. Landing on the page index equal to
        // zukanPageMax destroys the view.
        if (Vector3.Distance(fromPosition, toPosition) < 1)
        {
            fromPosition = toPosition;
            moveSpeed = 0;
            if (nowPage == zukanPageMax)
            {
                Destroy(gameObject);
            }
        }
        // In one-page mode the view never moves; only nowPage changes.
        if (zukanPageMax != 1)
        {
            transform.localPosition = fromPosition;
        }

        if (nowPage == zukanPageMax)
            return;

        // Converts the mouse back to world coordinates at the screen depth of the view's local
        // position.
        Vector3 worldMaxVec3 = GameObject.Find("UICamera").GetComponent<Camera>().WorldToScreenPoint(transform.localPosition);

        touchPosition = GameObject.Find("UICamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                                                            worldMaxVec3.z));
        // Order matters: the press records the start point, the hold decides swipe versus tap, and
        // the release then acts on that decision.
        TapButtonDawn();
        TapButton();
        if (Input.GetMouseButtonUp(0) && isStartPosition)
        {
            // A swipe moves by its direction in AddPage, while a plain tap always advances one
            // page.
            if (isSwipe)
            {
                isSwipe = false;
                AddPage();
            }
            else
            {
                if (nowPage < zukanPageMax)
                {
                    nowPage++;

                    if (nowPage == zukanPageMax)
                    {
                        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "main")
                        {
                            if (GameObject.Find("Canvas-option") == null)
                            {
                                SetTutorialStoryObj();
                                Destroy(gameObject);
                            }

                        }
                    }

                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE);   // ページ送りのSE
                }
            }
        }
    }

    void TapButtonDawn()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchStartPosition = touchPosition;
        }

    }

    void TapButton()
    {
        if (Input.GetMouseButton(0))
        {
            //滑らないで押しただけのとき
            if (Mathf.Abs(touchPosition.x - touchStartPosition.x) < swipeRange)
            {
                isSwipe = false;
                // The start point is reset on every held frame within range, so isSwipe becomes
                // true only when the pointer moves at least swipeRange between two frames.
                touchStartPosition = touchPosition;
            }
            else
            {
                isSwipe = true;
            }
        }
    }

    void AddPage() //スワイプでページを進める
    {
        if (nowPage == zukanPageMax)
            return;

        // In one-page mode, a swipe in either direction advances.
        if (zukanPageMax == 1 ) //チュートリアルのとき
        {
            nowPage++;
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "main")
            {
                if (GameObject.Find("Canvas-option") == null)
                {
                    if (nowPage == zukanPageMax)
                    {
                        SetTutorialStoryObj();
                        Destroy(gameObject);
                    }
                }
            }

            return;
        }

        // Dragging right goes back a page and dragging left goes forward. Equal x does nothing.
        if (touchStartPosition.x - touchPosition.x < 0)
        {
            if (nowPage > 0)
            {
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE);   // ページ送りのSE
                nowPage--;
            }
        }
        else if (touchStartPosition.x - touchPosition.x > 0)
        {
            if (nowPage < zukanPageMax)
            {
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE);   // ページ送りのSE
                nowPage++;

                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "main")
                {
                    if (GameObject.Find("Canvas-option") == null)
                    {
                        if (nowPage == zukanPageMax)
                        {
                            SetTutorialStoryObj();
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Asks OdekakeManager for the tutorial event log, then calls OdekakeResultManager's InitResult
    /// with true and SetStoryWindow with null.
    /// </summary>
    void SetTutorialStoryObj()
    {
        UniqueObject<OdekakeManager>.instance.CreateEventLog_tutorial();
        UniqueObject<OdekakeResultManager>.instance.InitResult(true);
        UniqueObject<OdekakeResultManager>.instance.SetStoryWindow(null);
    }
}
