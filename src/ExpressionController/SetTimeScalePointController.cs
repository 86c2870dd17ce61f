/*
 * Applies the point's TimeScale to both background music pitches and to Unity's Time.timeScale
 * together, then stops.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	SetTimeScalePointController : BasePointController
	{
		private	SetTimeScalePoint	m_point						= null;

		public	SetTimeScalePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SetTimeScalePoint;
		}	

		protected override void	Execute()
		{
			SingletonComponent<AudioManager>.GetInstance().SetBGMPitch(this.m_point.TimeScale);
            SingletonComponent<AudioManager>.GetInstance().SetBGM2Pitch(this.m_point.TimeScale);
            // E.g. 0.5 halves scaled game time and sets both music tracks to pitch 0.5; 1 restores
            // normal speed.
            Time.timeScale	= this.m_point.TimeScale;
			this.Stop();
		}
	}
}
