/*
 * Hands a point's AudioPath, its extension-free file name and its fade times to
 * AudioManager.PlayBGM2, then stops the point without waiting for playback.
 */
using System;


namespace ExpressionController
{
    public class AudioPlayBGM2PointController : BasePointController
    {
        AudioPlayBGM2Point m_point;

        public AudioPlayBGM2PointController(BasePoint _data, BaseExpressionController _expController,
            BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (AudioPlayBGM2Point)m_data;
        }

        protected override void Execute()
        {
            string[] strAry = m_point.AudioPath.Split('/');
            string audioName = strAry[strAry.Length - 1];
            // Cuts the file name at its first dot, so "Music/battle.ogg" gives "battle"; a name
            // without a dot makes Substring(-1) throw.
            audioName = audioName.Replace(audioName.Substring(audioName.IndexOf(".")), string.Empty);
            SingletonComponent<AudioManager>.GetInstance().PlayBGM2(m_point.AudioPath, audioName, m_point.FadeIn, m_point.FadeOut);

            Stop();
        }
    }
}
