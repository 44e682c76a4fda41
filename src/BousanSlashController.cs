/*
 * Switches the character's Animator to an after-slash state and clears the shared
 * SculptureManager.isSlashAnimating flag; every public method here sets that flag to false.
 */
using UnityEngine;

/// <summary>
/// エフェクトの移動はBousanAnimationの中に書いています
/// </summary>
public class BousanSlashController : MonoBehaviour
{
    //--- フィールド ---

    [SerializeField]
    private Animator bousanAnimator;




    // --- メソッド
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlaySculpIdleAnimation()
    {
        bousanAnimator.Play("SculpIdleAnimation");

        SculptureManager.isSlashAnimating = false;
    }

    public void SlashAnimatingSetFalse()
    {
        SculptureManager.isSlashAnimating = false;
    }

    /// <summary>
    /// 斬るアニメーションが終わった時に、元に戻す役割
    /// </summary>
    public void PlaySculpIdleAnimation2()
    {
        // Stamina of 2 or more returns to the idle state and hides the sweat effect; at exactly 1
        // or below, the tired state plays with sweat shown.
        if (UserData.NowStamina > 1)
        {
            bousanAnimator.Play("SculpIdleAnimation2");
            SingletonBehaviour<BattleAnimationManager>.Instance.HideSweatEffect();
        }
        else
        {
            bousanAnimator.Play("BousanTired");
            SingletonBehaviour<BattleAnimationManager>.Instance.ShowSweatEffect();
            // A negative x scale mirrors the character horizontally; the idle branch leaves the
            // scale as it is.
            transform.localScale = new Vector3(-1, 1);
        }

        SculptureManager.isSlashAnimating = false;
    }
}
