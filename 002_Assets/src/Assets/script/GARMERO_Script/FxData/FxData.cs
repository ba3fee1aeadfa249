/*
 * Describes one visual effect asset and plays it through the object pool. PlayFx calls
 * OrderBeginFx, which asks GetPrefab for a prefab, gated by a probability roll and optionally
 * picked by weight. It then spawns the prefab as a UI or world object and starts WaitToPool
 * without awaiting it. WaitToPool awaits BeginFx, which places, rotates, scales and sorts the
 * instance, then returns the instance to the pool if it is still active. The pool's end callback
 * plays EndSound and the chained DeleteFx at the instance's last position. The weights array is
 * filled in OnEnable and must line up with FxPrefabs.
 */
using UnityEngine;
using GARMERO.Pool;
using Cysharp.Threading.Tasks;
using System;
using GARMERO.GameProgress;

namespace GARMERO.GameProgress
{
    public abstract class FxData : ScriptDataBase
    {
        [SerializeField]
        public GameObject FxPrefab;
        /// <summary>
        /// Compared against a roll from UnityEngine.Random.Range(0f,1f): at 0 no effect spawns, and
        /// at the default 1 nearly every call spawns.
        /// </summary>
        [RangeAttribute(0f,1f)]
        public float SpawnProblity = 1f;
        [SerializeField] public float Duration;
        public Vector3 OffsetScale = Vector3.one;
        /// <summary>
        /// Parallel to FxPrefabs, one weight per entry. It is filled only in OnEnable, and only
        /// when IsRandomSpawn is on and FxPrefabs is non-empty.
        /// </summary>
        [HideInInspector] float[] weights;
        public Vector3 FixedDir = Vector3.one;
        public bool IsFollowParent;
        public Vector3 OffsetPos = Vector3.zero;
        public Vector3 SpawnLocalPos = Vector3.zero;
        public bool isFixedDiretion = false;

        [SerializeField] RandomPrefab[] FxPrefabs;
        [SerializeField]
        public bool IsRandomSpawn;
        public bool IsUiFx;

        public SoundDataNormal BeginSound;
        public SoundDataNormal EndSound;



        /// <summary>
        /// Another effect asset, played at this instance's position when the pool ends it, so
        /// effects can chain.
        /// </summary>
        public FxData DeleteFx;
        bool judgeIsFixedDiretion()
        {
            return isFixedDiretion;
        }

        /// <summary>
        /// In random mode GetPrefab reads only FxPrefabs, so clearing the single prefab leaves the
        /// list as the only source.
        /// </summary>
        private void ChangeIsRandom()
        {
            if (IsRandomSpawn)
            {
                FxPrefab = null;
            }
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            if (IsRandomSpawn && FxPrefabs.Length != 0)
            {
                weights = new float[FxPrefabs.Length];
                for (int i = 0; i < FxPrefabs.Length; i++)
                {
                    weights[i] = FxPrefabs[i].weight;
                }
            }
        }
        /// <summary>
        /// 生成特效
        /// </summary>
        /// <param name="dir">特效生成的方向</param>
        /// <param name="pos">特效生成的位置(UI就是Ancontered,3D就是Pos)</param>
        /// <param name="onEndFx">当特效销毁时调用</param>
        /// <returns></returns>
        protected GameObject OrderBeginFx(Vector3 dir, Vector3? pos, Action onEndFx = null)
        {
            GameObject fxInstance = null;

            GameObject prefab = GetPrefab();
            if (prefab != null)
            {
                if (IsUiFx)
                {

                    // The lambda captures the local variable, so when it runs it reads fxInstance
                    // as assigned after this call returns.
                    fxInstance = GameEntry.ObjectPoolManager.SpawnObjectUI(prefab,
                        null, null, () =>
                        {
                            EndFx(fxInstance);
                            onEndFx?.Invoke();
                        }
                        );
                }
                else
                {
                    fxInstance = GameEntry.ObjectPoolManager.SpawnObject(prefab,
                        null, null, null, () =>
                        {
                            EndFx(fxInstance);
                            onEndFx?.Invoke();
                        }
                        );
                }

                // Started without awaiting, so the code in WaitToPool runs until its first pending
                // await before this method returns. Instance lifetime outside the pool lasts as
                // long as BeginFx's task. The base version completes at once.
                WaitToPool(fxInstance, dir, pos).Forget();
                return fxInstance;
            }

            return null;
        }

        protected virtual async UniTask WaitToPool(GameObject fxInstance, Vector3 dir, Vector3? pos = null)
        {
            await BeginFx(fxInstance, dir, pos);
            if (fxInstance != null)
            {
                var _fxInstance = fxInstance;
                if (_fxInstance.activeSelf)
                {
                    GameEntry.ObjectPoolManager.BackToPool(_fxInstance);
                }
            }

        }
        /// <summary>
        /// Reads fxInstance.transform.position, so the instance must still exist when the pool
        /// invokes the end callback.
        /// </summary>
        void EndFx(GameObject fxInstance)
        {
            if (EndSound != null)
            {
                EndSound.PlaySound(fxInstance.transform.position);
            }

            if (DeleteFx != null)
            {
                DeleteFx.PlayFx(fxInstance.transform.position);
            }
        }
        protected virtual async UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos = null)
        {
            // Plays before the null position is replaced below, so a call without a position
            // passes null to the sound.
            BeginSound?.PlaySound(pos);

            //位置
            if (pos == null)
            {
                pos = SpawnLocalPos;
            }
            if (IsUiFx)
            {
                RectTransform Rect_FxRectTransform = fxInstance.GetComponent_C<RectTransform>();
                // anchoredPosition is a Vector2, so the z of pos is dropped. Direction, OffsetPos
                // and OffsetScale do not apply to UI effects.
                Rect_FxRectTransform.anchoredPosition = pos.Value;
            }
            else
            {
                if (isFixedDiretion)
                {
                    // A fixed direction overrides whatever the caller passed.
                    dir = FixedDir;
                }

                //角度
                fxInstance.transform.rotation = Quaternion.AngleAxis(Vector3.SignedAngle(Vector3.right, dir,Vector3.forward),Vector3.forward);
                fxInstance.transform.position = pos.Value + OffsetPos;
                fxInstance.transform.localScale = OffsetScale;

                //设置SortingGroup排序
                var sortingGroup = fxInstance.GetComponent_C<UnityEngine.Rendering.SortingGroup>();
                if (sortingGroup!=null)
                {
                    // Deeper z sorts lower. For example, z 2 with a scale of 100 gives order -200.
                    // The cast truncates toward zero.
                    sortingGroup.sortingOrder = -(int)(fxInstance.transform.position.z
                    * Setting<Game25DSetting>.Instance.SortingOrderScale);
                }

            }

            await UniTask.CompletedTask;
        }

        protected virtual GameObject GetPrefab()
        {
            if(UnityEngine.Random.Range(0f,1f)<SpawnProblity)
            {
                if (IsRandomSpawn && FxPrefabs != null && FxPrefabs.Length != 0)
                {
                    // Ticks are non-negative, so the value passed to GetRandomFromWeights is in
                    // 0..99999. The returned index must be valid for FxPrefabs.
                    return FxPrefabs[((int)(DateTime.Now.Ticks % 100000)).GetRandomFromWeights(weights)].FxPrefab;
                }
                else
                {
                    return FxPrefab;
                }

            }
            return null;
            
        }
        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="spawnPos">生成的位置</param>
        /// <param name="direction">生成的方向</param>
        /// <param name="parent">如果想跟随父物体则加入</param>
        /// <param name="onEndFx">当特效销毁时调用</param>
        /// <returns>返回生成的特效实例</returns>
        public GameObject PlayFx(Vector3? spawnPos = null, Vector3 direction = default, Transform parent = null, Action onEndFx = null)
        {
            // Reparenting happens after OrderBeginFx has already run BeginFx's synchronous part.
            // When IsFollowParent is set and a parent is given, the world position set there is
            // replaced by the parent's origin.
            GameObject fxInstance = OrderBeginFx(direction, spawnPos, onEndFx);
            if (fxInstance != null)
            {
                if (IsFollowParent && parent != null)
                {
                    fxInstance.transform.parent = parent;
                    fxInstance.transform.localPosition = Vector3.zero;
                }

                return fxInstance;
            }
            return null;
        }

    }
}
