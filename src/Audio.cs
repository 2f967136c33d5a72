using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// 声音管理: one looping music source and one sound source on the Game object.
    /// </summary>
    public class Audio : Singleton<Audio>
    {
        private AudioSource _Music;
        private AudioSource _Sound;

        public float MusicVolume
        {
            get { return Sources()._Music.volume; }
            set { Sources()._Music.volume = value; }
        }
        public float SoundVolume
        {
            get { return Sources()._Sound.volume; }
            set { Sources()._Sound.volume = value; }
        }

        /// <summary>
        /// Loops the clip; the same clip already playing goes on.
        /// </summary>
        public void PlayMusic(string name)
        {
            Sources();
            if (_Music.isPlaying && _Music.clip != null && _Music.clip.name == name)
            {
                return;
            }
            _Music.clip = Resources.Load<AudioClip>("06_Audio/" + name);
            _Music.loop = true;
            _Music.Play();
        }

        // The sources are made on first use, with the volumes of the settings.
        private Audio Sources()
        {
            if (_Music == null)
            {
                _Music = gameObject.AddComponent<AudioSource>();
                _Sound = gameObject.AddComponent<AudioSource>();
                _Music.volume = Game.C_SetData.Music ? 1 : 0;
                _Sound.volume = Game.C_SetData.Sound ? 1 : 0;
            }
            return this;
        }
    }
}
