/*
 * Stops the current background music through AudioManager when the point's frame is reached, then
 * ends the point.
 */
using Helper;
using ResData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ExpressionController
{
    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public class AudioStopBGMPointController : BasePointController
    {
        private AudioStopBGMPoint m_point;

        public AudioStopBGMPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as AudioStopBGMPoint;
        }

        protected override void Execute()
        {
            SingletonComponent<AudioManager>.GetInstance().StopCurrentBGM();

            // The stop needs no further frames, so the point ends at once and its line can finish.
            Stop();
        }

    }
}
