using System;
using Core.Utils;
using UnityEngine;

namespace Core.Audio
{
    public class AudioManager : MonoSingleton<AudioManager>
    {
        [SerializeField]
        private AudioSource m_source;

        [SerializeField]
        private AudioClip[] m_clips;

        public void PlayOneShot(string clipName, float volume = 1f)
        {
            m_source.PlayOneShot(Array.Find(m_clips, c => c.name == clipName), volume);
        }
    }
}
