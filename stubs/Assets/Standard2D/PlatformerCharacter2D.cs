// Stand-in of the standard assets' 2D platformer character: runs along x and jumps only from the ground.
using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float m_MaxSpeed = 10f;
        public float m_JumpSpeed = 8f;
        public float m_Gravity = 20f;
        public bool m_Grounded = true;
        float m_GroundY;
        float m_VerticalSpeed;

        private void Awake()
        {
            // The ground is the start height and gravity is computed by hand; the standard asset
            // moves a Rigidbody2D and checks for ground.
            m_GroundY = transform.position.y;
        }

        public void Move(float move, bool jump)
        {
            if (m_Grounded && jump)
            {
                m_Grounded = false;
                m_VerticalSpeed = m_JumpSpeed;
            }
            Vector3 p = transform.position;
            p.x += move * m_MaxSpeed * Time.deltaTime;
            if (!m_Grounded)
            {
                m_VerticalSpeed -= m_Gravity * Time.deltaTime;
                p.y += m_VerticalSpeed * Time.deltaTime;
                if (p.y <= m_GroundY)
                {
                    p.y = m_GroundY;
                    m_VerticalSpeed = 0f;
                    m_Grounded = true;
                }
            }
            transform.position = p;
        }
    }
}
