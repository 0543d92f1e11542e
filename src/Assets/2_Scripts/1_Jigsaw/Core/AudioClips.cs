/*
 * Awake publishes this component as instance so any script can play the button sound through
 * ButtonSFX.
 */
using UnityEngine;

namespace JigsawPro
{
    public class AudioClips : MonoBehaviour
    {
        public static AudioClips instance;

        public AudioSource buttonAudioSource;

        void Awake()
        {
            instance = this;
        }

        public void ButtonSFX()
        {
            buttonAudioSource.Play();
        }
    }
}
