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
            AudioClip clip = Array.Find(m_clips, c => c.name == clipName);
            if (clip == null)
            {
                Debug.Log("No audio clip named " + clipName);
                return;
            }
            m_source.PlayOneShot(clip, volume);
        }
    }
}
