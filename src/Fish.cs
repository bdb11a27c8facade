using UnityEngine;

public class Fish : MonoBehaviour
{
    private const float SWIM_OFF_SPEED_FACTOR = 5f;

    private FishData m_data;
    private float m_direction = 1f;
    private bool m_ambient;
    private bool m_swimmingOff;

    public FishData GetData()
    {
        return m_data;
    }

    public void SetData(FishData data)
    {
        m_data = data;
    }

    /// <summary>
    /// The fish swims towards the other side from where it spawns.
    /// </summary>
    public void SetSpawnPoint(Vector3 position)
    {
        transform.position = position;
        m_direction = position.x < 0 ? 1f : -1f;
    }

    public void SetAmbient()
    {
        m_ambient = true;
    }

    public void SwimOffScreen()
    {
        m_swimmingOff = true;
    }

    private void Update()
    {
        if (m_ambient)
        {
            float speed = m_data.speed * (m_swimmingOff ? SWIM_OFF_SPEED_FACTOR : 1f);
            transform.position += new Vector3(m_direction * speed * Time.deltaTime, 0, 0);
        }
    }
}
