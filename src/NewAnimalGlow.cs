/*
 * Plays a short glow that fades out while growing from scale 5 to 7 over two seconds, then
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewAnimalGlow : MonoBehaviour
{
    private float m_timer;
    private const float LIFETIME = 2.0f;
    private const float MIN_SCALE = 5;
    private const float MAX_SCALE = 7;
    [SerializeField]
    private Image m_image;

    private float m_scale = 1.0f;
    private float m_alpha = 1.0f;

    private void Start()
    {
        m_timer = 0.0f;
    }

    private void Update()
    {
        m_timer += Time.deltaTime;

        if(m_timer >= LIFETIME)
        {
            Destroy(gameObject);
        }
        else
        {
            // At 1 second the relative time is 0.5, which gives an alpha of 0.3 and a scale of 6;
            // the alpha starts at 0.6, not 1.
            float relativeTimer = m_timer / LIFETIME;
            m_image.color = new Color(1, 1, 1, (1 - relativeTimer) * 0.6f);
            float newScale = Mathf.Lerp(MIN_SCALE, MAX_SCALE, relativeTimer);
            transform.localScale = new Vector3(newScale, newScale, newScale);
        }
    }
}
