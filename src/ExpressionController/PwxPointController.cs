/*
 * Loads an effect prefab through EffectManager and, once it is loaded, plays a combined move and
 * scale tween on it that calls Stop when done. In editor mode the prefab comes from the point
 * data, is placed under the front view layer and moves from the origin to (300, -300, 0).
 * Otherwise the prefab name, parent, and start and end positions come from the CommandAttribute of
 * the main unit. The loaded object is kept in m_goEffect until Destory removes it.
 */
using DG.Tweening;
using LuaInterface;
using UnityEngine;

namespace ExpressionController
{
	public class	PwxPointController : BasePointController
	{
		private	PwxPoint	m_point					= null;
		/// <summary>
		/// Holds the object that Load returns; the load callbacks and Destory both work through
		/// this field.
		/// </summary>
		private	GameObject	m_goEffect				= null;

		public	PwxPointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as PwxPoint;
		}	

        protected override void	Execute()
        { 
            if (SingletonComponent<ExpressionManager>.GetInstance().m_isEditor)
            {
                this.m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, this.m_point.Prefab, this.m_point.Prefab, (GameObject _obj) =>
                {
                    this.m_goEffect.transform.SetParent(UIRoot.GetFrontViewLayer());
                    this.m_goEffect.transform.localPosition = Vector3.zero;
                    this.m_goEffect.transform.localScale = Vector3.one;

                    TweenScaleAndMoveLocal scaleAndMoveLocal = this.m_goEffect.GetComponent<TweenScaleAndMoveLocal>();
                    if (null == scaleAndMoveLocal)
                    {
                        scaleAndMoveLocal = this.m_goEffect.AddComponent<TweenScaleAndMoveLocal>();
                    }
                    // Scale goes from one to the point's X, Y, Z over Duration, shaped by
                    // TrailMove and TrailScale.
                    scaleAndMoveLocal.Init(Vector3.zero, new Vector3(300, -300, 0), Vector3.one, new Vector3(this.m_point.X, this.m_point.Y, this.m_point.Z), this.m_point.Duration, this.m_point.TrailMove, this.m_point.TrailScale, this.Stop, false);
                });
            }
            else
            {
                CommandAttribute ca = m_expController.GetParameter(m_expController.GetAttacker());
                this.m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(ca.TsParent, ca.PrefabName, ca.PrefabName, (GameObject _obj) =>
                {
                    // The effect starts at MoveFrom in its parent's local space, the same point
                    // the tween below starts from.
                    this.m_goEffect.transform.localPosition = ca.MoveFrom;
                    this.m_goEffect.transform.localScale = Vector3.one;


                    TweenScaleAndMoveLocal scaleAndMoveLocal = this.m_goEffect.GetComponent<TweenScaleAndMoveLocal>();
                    if (null == scaleAndMoveLocal)
                    {
                        scaleAndMoveLocal = this.m_goEffect.AddComponent<TweenScaleAndMoveLocal>();
                    }

                    scaleAndMoveLocal.Init(ca.MoveFrom, ca.MoveTo, Vector3.one, new Vector3(this.m_point.X, this.m_point.Y, this.m_point.Z), this.m_point.Duration, this.m_point.TrailMove, this.m_point.TrailScale, this.Stop, true);
                });
            }
        }
        public override void Destory()
        {
            // Destroys the effect and clears the field, so a second call does nothing.
            if (null != this.m_goEffect)
            {
                GameObject.Destroy(this.m_goEffect);
                this.m_goEffect = null;
            }
        }
    }
}
