/*
 * Awake publishes this component as instance so scripts can reach the music source through
 * MusicAudioSource.
 */
using UnityEngine;

namespace JigsawPro
{
    public class AudioSources : MonoBehaviour
    {
        public static AudioSources instance;

        public AudioSource musicAudioSource;

        void Awake()
        {
            instance = this;
        }

        public AudioSource MusicAudioSource()
        {
            return musicAudioSource;
        }
    }
}
