using System;
using UnityEngine;

namespace UI
{
    public class UIAnimator : MonoBehaviour
    {
        private Animator m_animator;
        private string m_state;
        private Action m_onFinished;

        private void Awake()
        {
            m_animator = GetComponent<Animator>();
        }

        public void PlayAnimation(string state, Action onFinished = null)
        {
            m_animator.Play(state);
            m_state = state;
            m_onFinished = onFinished;
        }

        private void Update()
        {
            AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
            if (m_onFinished != null && info.IsName(m_state) && info.normalizedTime >= 1f)
            {
                Action onFinished = m_onFinished;
                m_onFinished = null;
                onFinished();
            }
        }
    }
}
