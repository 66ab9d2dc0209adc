using UnityEngine;
using System.Collections;

public class EffectLottery : MonoBehaviour
{
    public Transform m_trTarget;

    void Start()
    {
        //0.5秒后删除自身
        StartCoroutine(DestroyEffect());
    }

    void Update()
    {
        if (m_trTarget)
        {
            // Interpolates from the current position with a frame-time factor, so the effect
            // closes in on the target a little more each frame.
            transform.position = Vector3.Lerp(transform.position, m_trTarget.position, Time.deltaTime * 10f);
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    IEnumerator DestroyEffect()
    {
        // The effect always removes itself 0.5 s after Start, whether or not it reached the
        // target.
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// 设置目标位置
    /// </summary>
    public void SetTarget(Transform _target)
    {
        m_trTarget = _target;
    }
}
