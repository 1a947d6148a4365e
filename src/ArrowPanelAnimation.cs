/*
 * Scrolls the renderer's material texture sideways on each physics step while StartAnimation is
 * set. The x offset is Time.time times AnimationSpeed, negated when ToLeft, so speed 2 at 3
 * seconds gives 6, or -6 leftward.
 */
using UnityEngine;

/// <summary>
/// パネル文字アニメーション
/// </summary>
public class ArrowPanelAnimation : MonoBehaviour
{
    /// <summary>開始アニメーション</summary>
    public bool StartAnimation = false;

    /// <summary>アニメーションスピード</summary>
    public float AnimationSpeed = 1;

    /// <summary>左に動かすかどうか</summary>
    public bool ToLeft = false;

    public float offset = 0;

    void FixedUpdate()
    {
        if (StartAnimation)
        {
            // x 軸 の offset を変更
            offset = Time.time * AnimationSpeed;


            if (ToLeft == true)
            {
                offset *= -1;
            }

            // Only x is replaced; the current y is read back so any vertical offset is kept.
            GetComponent<Renderer>().material.mainTextureOffset
                 = new Vector2(offset, GetComponent<Renderer>().material.mainTextureOffset.y);

            if (offset >= 10 || offset <= -10)
            {
                offset = 0;
            }
        }
    }
}
