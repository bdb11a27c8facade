using System.Collections;
using Core.Utils;
using UnityEngine;

public class HookCameraTracker : MonoSingleton<HookCameraTracker>
{
    private const float RETURN_TIME = 1f;

    public enum ShakeType
    {
        PERFECT,
        GREAT,
        GOOD
    }

    [SerializeField]
    private Hook m_hook;

    private Vector3 m_startPosition;
    private float m_offsetY;
    private bool m_following = true;
    private float m_shakeTime;
    private float m_shakeMagnitude;

    protected override void Init()
    {
        m_startPosition = transform.position;
        m_offsetY = m_startPosition.y - m_hook.transform.position.y;
    }

    protected override void Update()
    {
        Vector3 position = transform.position;
        if (m_following)
        {
            position.y = m_hook.transform.position.y + m_offsetY;
        }
        position.x = m_startPosition.x;
        if (m_shakeTime > 0)
        {
            m_shakeTime -= Time.deltaTime;
            position.x += Random.Range(-m_shakeMagnitude, m_shakeMagnitude);
        }
        transform.position = position;
    }

    /// <summary>
    /// PERFECT shakes three times as hard as GOOD, GREAT twice.
    /// </summary>
    public void ShakeCamera(float duration, float magnitude, ShakeType type)
    {
        m_shakeTime = duration;
        m_shakeMagnitude = magnitude * (3 - (int)type);
    }

    public void HandleFailed()
    {
        m_following = false;
    }

    public void LerpCameraBackToStartOrth()
    {
        StartCoroutine(LerpBack());
    }

    private IEnumerator LerpBack()
    {
        Vector3 from = transform.position;
        float timer = 0;
        while (timer < RETURN_TIME)
        {
            timer += Time.deltaTime;
            transform.position = Vector3.Lerp(from, m_startPosition, timer / RETURN_TIME);
            yield return null;
        }
        m_following = true;
        RodEvents.SendRestartEvent(false, 0);
    }
}
