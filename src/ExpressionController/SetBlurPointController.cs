/*
 * Holds a SetBlurPoint cast from the base data and relies entirely on BasePointController for
 * validation and execution.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	SetBlurPointController : BasePointController
	{
		private	SetBlurPoint	m_point						= null;

		public	SetBlurPointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SetBlurPoint;
		}	
	}
}
