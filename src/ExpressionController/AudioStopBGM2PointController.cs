/*
 * Stops whatever is playing on AudioManager's BGM2 channel when the point's frame is reached, then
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
    public class AudioStopBGM2PointController : BasePointController
    {
        private AudioStopBGM2Point m_point;

        public AudioStopBGM2PointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as AudioStopBGM2Point;
        }

        protected override void Execute()
        {
            SingletonComponent<AudioManager>.GetInstance().StopCurrentBGM2();

            // The stop needs no further frames, so the point ends at once and its line can finish.
            Stop();
        }

    }
}
