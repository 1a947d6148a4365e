/*
 * Steps the renderer's material texture offset sideways by a fixed 0.125 each time a countdown
 * runs out, while StartAnimation is set.
 */
using UnityEngine;

/// <summary>
/// バウンドマーカーアニメーション
/// </summary>
public class Pop : MonoBehaviour
{
    /// <summary>開始アニメーション</summary>
    public bool StartAnimation = false;

    /// <summary>アニメーションスピード</summary>
    public float AnimationSpeed = 1;

    /// <summary>左に動かすかどうか</summary>
    public bool ToLeft = false;

    public float offset = 0;

    public float intTimer = 1;
    void Update()
    {
        if (StartAnimation)
        {
            // x 軸 の offset を変更
            intTimer -= Time.deltaTime;
            if (intTimer <= 0)
            {
                // AnimationSpeed reloads the countdown, so it acts as seconds per step: 0.5 gives
                // two steps a second, and a larger value is slower.
                intTimer = AnimationSpeed;
                offset += ToLeft ? -0.125f : 0.125f;
                GetComponent<Renderer>().material.mainTextureOffset
                     = new Vector2(offset, GetComponent<Renderer>().material.mainTextureOffset.y);
            }
        }
    }
}
