/*
 * Shows a short-lived floating text label that hides itself when finished. Each Launch method
 * activates the object, starts UpdateCoroutine, sets the text and tint, and runs a GoKit tween
 * whose completion callback calls FinishText. FinishText stops the coroutine, clears the flags and
 * deactivates the object. Initialize works differently: it sets no text and no tween, and relies
 * on the coroutine to call Die once half a second has passed. GetIsActive reports m_bIsActive,
 * which is true from any launch until FinishText or Die runs.
 */
using System.Collections;
using UnityEngine;

public class ScoreTextController : MonoBehaviour {
    /// <summary>
    /// Seconds of frame time added up by UpdateCoroutine, and only while m_bAutoDie is set.
    /// </summary>
    private float m_fCurrentTimer;
    private bool  m_bAutoDie;
    private bool  m_bIsActive;

    public ScoreTextController() { }

    /// <summary>
    /// Hides a new label as soon as it is created, so it stays invisible until a launch or
    /// Initialize call activates it.
    /// </summary>
    void Awake() {
        gameObject.SetActive(false);
        m_bIsActive = false;
    }

    void Start() {
    }

    /// <summary>
    /// Shows the label with whatever text it already has. At a steady 60 fps the timer first goes
    /// past 0.5 s on about the 31st frame, and then Die hides the label.
    /// </summary>
    public void Initialize() {
        // The object must be activated before StartCoroutine, because Unity cannot start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        // The coroutine is started by its string name so that StopCoroutine("UpdateCoroutine") in
        // FinishText and Die can stop it; Unity stops a coroutine by name only if it was started
        // by name.
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        m_fCurrentTimer = 0;
        m_bAutoDie = true;
    }

    /// <summary>
    /// Same as Initialize, but with m_bAutoDie false the coroutine only yields each frame. The
    /// label stays visible until FinishText or Die is called.
    /// </summary>
    public void InitializeNoDie() {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        m_fCurrentTimer = 0;
        m_bAutoDie = false;
    }

    public void LaunchAsDamage(int _iQuantity) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        Helpers.SetText(this.gameObject, _iQuantity.ToString());

        this.GetComponent<tk2dTextMesh>().color = new Color32(242, 028, 028, 255);

        // Scale is reset to 1 because LaunchAsScore shrinks the label to zero. Without this reset,
        // a label reused after a score launch would stay invisible.
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        // Go.defaultEaseType is a static setting. It also applies to any later tween that gives no
        // ease of its own, so each caller sets it just before building its tween (SmallHero sets
        // SineOut).
        Go.defaultEaseType = GoEaseType.Linear;
            // The target is read from the world position at call time, so the label rises 20 units
            // from where it stands over 1 second, then FinishText runs.
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .position(new Vector3(transform.position.x, transform.position.y + 20, transform.position.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    public void LaunchAsManaBurn(int _iQuantity) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        // Mana burn and mana recovery use the same tint, so only the sign tells them apart. A
        // quantity of 5 shows "-5" here and "+5" in LaunchAsManaRecovery.
        Helpers.SetText(this.gameObject, "-" + _iQuantity.ToString());

        this.GetComponent<tk2dTextMesh>().color = new Color32(17, 232, 255, 255);

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .position(new Vector3(transform.position.x, transform.position.y + 20, transform.position.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    public void LaunchAsManaRecovery(int _iQuantity) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        Helpers.SetText(this.gameObject, "+" + _iQuantity.ToString());

        this.GetComponent<tk2dTextMesh>().color = new Color32(17, 232, 255, 255);

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .position(new Vector3(transform.position.x, transform.position.y + 20, transform.position.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    public void LaunchNoManaText() {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        Helpers.SetText(this.gameObject, "No Mana!");

        this.GetComponent<tk2dTextMesh>().color = new Color32(195, 054, 232, 255);

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .position(new Vector3(transform.position.x, transform.position.y + 20, transform.position.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    public void LaunchAsCoin(string _sValue) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        Helpers.SetText(this.gameObject, _sValue);

        this.GetComponent<tk2dTextMesh>().color = new Color32(251, 230, 065, 255);

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .position(new Vector3(transform.position.x, transform.position.y + 20, transform.position.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    /// <summary>
    /// The label does not rise. The chain waits 0.5 s, then shrinks the scale to zero over 0.4 s,
    /// so FinishText runs about 0.9 s after launch.
    /// </summary>
    public void LaunchAsScore(string _sValue) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;

        Helpers.SetText(this.gameObject, _sValue);

        this.GetComponent<tk2dTextMesh>().color = Color.white;
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            GoTween myTween = new GoTween(gameObject.transform, 0.4f,
                new GoTweenConfig()
                    .scale(new Vector3(0f, 0f, 0f))
                    , c=>FinishText()
            );
        GoTweenChain myChain = new GoTweenChain();
        myChain.appendDelay(0.5f).append(myTween);
        myChain.play();
        // This is set in the same frame as play(), before the chain can complete, so the chain is
        // removed from Go once it finishes.
        myChain.autoRemoveOnComplete = true;
    }

     public void LaunchAsTextCombo(string _sValue) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        Helpers.SetText(this.gameObject, _sValue);

        this.GetComponent<tk2dTextMesh>().color = Color.white;

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            // This tween uses localPosition instead of position, so the 20-unit rise is measured
            // in the parent's space and follows a moving or scaled parent.
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .localPosition(new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 20, gameObject.transform.localPosition.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    public void LaunchAsHeal(string _sValue) {
        gameObject.SetActive(true);
        StartCoroutine("UpdateCoroutine");
        m_bIsActive = true;
        Helpers.SetText(this.gameObject, _sValue);

        this.GetComponent<tk2dTextMesh>().color = new Color32(175, 247, 043, 255);

        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Go.defaultEaseType = GoEaseType.Linear;
            GoTween myTween = new GoTween(gameObject.transform, 1,
                new GoTweenConfig()
                    .position(new Vector3(transform.position.x, transform.position.y + 20, transform.position.z))
                    , c=>FinishText()
            );
            Go.addTween(myTween);
    }

    /// <summary>
    /// The tweens' completion callback reaches this method; its effect is the same as Die.
    /// </summary>
    public void FinishText() {
        StopCoroutine("UpdateCoroutine");
        m_bIsActive = false;
        m_bAutoDie = false;
        gameObject.SetActive(false);
    }

    public bool GetIsActive() {
        return m_bIsActive;
    }

    /// <summary>
    /// Runs once per frame until it is stopped by name. When m_bAutoDie is false it does nothing
    /// but yield.
    /// </summary>
    private IEnumerator UpdateCoroutine() {
        while(true) {

            // m_bAutoDie is set only by Initialize and cleared when the label hides or by
            // InitializeNoDie, so later launches of this object run their full tween.
            if(m_bAutoDie) {
                m_fCurrentTimer += Time.deltaTime;
                // Timer is reset only by Initialize and InitializeNoDie; it counts only while
                // m_bAutoDie is set.
                if(m_fCurrentTimer > 0.5f) {
                    Die();
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// The coroutine calls this when the auto-die timer runs out. It is public, so other code can
    /// also hide the label early.
    /// </summary>
    public void Die() {
        StopCoroutine("UpdateCoroutine");
        m_bIsActive = false;
        m_bAutoDie = false;
        gameObject.SetActive(false);
    }
}
