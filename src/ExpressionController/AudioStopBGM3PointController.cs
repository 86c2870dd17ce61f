/*
 * Stops whatever is playing on AudioManager's BGM3 channel when the point's frame is reached, then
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
    public class AudioStopBGM3PointController : BasePointController
    {
        private AudioStopBGM3Point m_point;

        public AudioStopBGM3PointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as AudioStopBGM3Point;
        }

        protected override void Execute()
        {
            SingletonComponent<AudioManager>.GetInstance().StopCurrentBGM3();

            // The stop needs no further frames, so the point ends at once and its line can finish.
            Stop();
        }

    }
}
