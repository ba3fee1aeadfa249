/*
 * Tracks which 2D ground collider a unit stands on, and tells the injected GroundLayer25DManager
 * to open or close the unit's own Collider2D against each ground announced by an
 * OnShow2DGroundLayerEvent. Show subscribes to those events and clears any held ground.
 * Show2DGround asks the manager for a ground while none is held. The event addressed to this
 * object, through Needer, then sets the ground and its ID. Hide disposes the subscription and
 * releases the ground, so Show must run before Hide, which disposes without a null check.
 */
using System;
using MessagePipe;
using GARMERO;
using UnityEngine;
using VContainer;

namespace Welvavel
{
    /// <summary>
    /// 主要用来管理2D碰撞体和3D碰撞体地重合
    /// </summary>
    public class UnitCollider2DIn3DSpace : UnitBase,I2DColliderIn3DSpace
    {
       //自身处于的2D碰撞体
       private Collider2D SelfGround2DCollider;
        
        [Inject]private GroundLayer25DManager _groundLayer25DManager;
        [Inject] private ISubscriber<OnShow2DGroundLayerEvent> _subscriber;
        private int groundID;
        private Vector3 groundPos; 
        private GameObject parentGameobejct;
        private Collider2D selfCollider;
        private IDisposable _showGroundDispos;
        private void Awake()
        {
            selfCollider = gameObject.GetComponent_C<Collider2D>(null); 
        }

        public override void Show()
        {
            // Disposing the earlier subscription keeps repeated Show calls from stacking handlers.
            if (_showGroundDispos != null)
            {
                _showGroundDispos.Dispose();
            }
            _showGroundDispos = _subscriber.Subscribe(OnGetGround);
            SelfGround2DCollider = null;
            
        } 
        public override void Hide()
        {
            _showGroundDispos.Dispose();
            // The manager is only notified when a ground is actually held.
            Remove2DGround();
            groundID = -1;
        }
        public void Show2DGround()
        {
            //自身所处的2D平面为空
            if(SelfGround2DCollider == null)
            {
                // The answer arrives asynchronously through OnGetGround, not as a return value.
                _groundLayer25DManager.Want2DGround(selfCollider);
            }

        }
        public void Remove2DGround()
        {
            if (SelfGround2DCollider != null)
            {
                _groundLayer25DManager.Remove2DGround(SelfGround2DCollider, selfCollider);
                SelfGround2DCollider = null;
            }
        }

        public void ClearGround()
        {
            SelfGround2DCollider = null;
        }
        /// <summary>
        /// The first event whose Needer is this object claims that ground and opens collision with
        /// it. While no ground is claimed, every announced ground is closed. Once a ground is
        /// claimed, grounds with other IDs are closed. Example: holding ID 3, an event with ID 5
        /// closes that ground, while an event with ID 3 leaves it open.
        /// </summary>
        public virtual void OnGetGround(OnShow2DGroundLayerEvent e)
        {
            if (SelfGround2DCollider == null && e.Needer == gameObject)
            {
                SelfGround2DCollider = e.GroundCollider2D;
                groundID = e.ID;                 
                _groundLayer25DManager.OpenCollider2D(selfCollider, SelfGround2DCollider);
                
            }
            if (SelfGround2DCollider == null)
            {
                _groundLayer25DManager.CloseCollider2D(selfCollider, e.GroundCollider2D);
            }

            if (SelfGround2DCollider != null && groundID != e.ID)
            {
                _groundLayer25DManager.CloseCollider2D(selfCollider, e.GroundCollider2D);
            }
        }

         
         
    }
    
}
