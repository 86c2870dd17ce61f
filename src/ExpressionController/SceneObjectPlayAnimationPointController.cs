/*
 * Plays an Animator state on a scene object found by name, then stops at once without waiting for
 * the animation. IsValid needs the object and an Animator on it or its children. Execute finds
 * them again and plays StateName, on the layer named by AnimLayerName when one is given.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	SceneObjectPlayAnimationPointController : BasePointController
	{
		private	SceneObjectPlayAnimationPoint	m_point						= null;

		public	SceneObjectPlayAnimationPointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SceneObjectPlayAnimationPoint;
		}	

        public override bool IsValid()
        {
            if (string.IsNullOrEmpty(this.m_point.GameObjectName) && string.IsNullOrEmpty(this.m_point.StateName))
            {
                return false;
            }
            GameObject gameObject = GameObject.Find(this.m_point.GameObjectName);
            if (null == gameObject)
            {
                return false;
            }
            // Looks on the object first and falls back to its children, the same order Execute
            // uses.
            Animator animator = gameObject.GetComponent<Animator>();
            if (null == animator)
            {
                animator = gameObject.GetComponentInChildren<Animator>();
            }
            if (null == animator)
            {
                return false;
            }

            return base.IsValid();
        }
        protected override void	Execute()
        {
            if (!string.IsNullOrEmpty(this.m_point.GameObjectName) && !string.IsNullOrEmpty(this.m_point.StateName))
            {
                GameObject gameObject = GameObject.Find(this.m_point.GameObjectName);
                if (null != gameObject)
                {
                    Animator animator = gameObject.GetComponent<Animator>();
                    if (null == animator)
                    {
                        animator = gameObject.GetComponentInChildren<Animator>();
                    }
                    if (null != animator)
                    {
                        // Resetting speed to 1 keeps any speed set earlier on this Animator from
                        // carrying into the new state.
                        animator.speed = 1.0f;
                        if (string.IsNullOrEmpty(this.m_point.AnimLayerName))
                        {
                            animator.Play(this.m_point.StateName);
                        }
                        else
                        {
                            // GetLayerIndex returns -1 for an unknown layer name, and Play with -1
                            // uses the first state of that name.
                            animator.Play(this.m_point.StateName, animator.GetLayerIndex(this.m_point.AnimLayerName));
                        }
                    }
                }
            }
            this.Stop();
        }
    }
}
