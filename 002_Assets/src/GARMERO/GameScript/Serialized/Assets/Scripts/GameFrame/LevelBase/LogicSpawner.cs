/*
 * Spawns one entity from an ItemData at a remembered position, with an optional ground snap and a
 * random chance. In Awake, each direct child is destroyed when isDeleteChild is set, and the last
 * child's position becomes spawnPos; with no child deleted, the spawner's own position is used. On
 * scene entry, isOnEnerSpawn decides whether SpawnEntity runs. SpawnEntity rolls SpawnProbilty,
 * may move spawnPos onto the ground with a raycast, builds a ground item or a logic object, and
 * hands it to the OnSpawnEntity hook that subclasses override.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;
using UnityEngine.Serialization;

namespace GARMERO.Frame
{

    /// <summary>
    /// 在自动生成预设的时候，自动检测脚本下的子物体，并且将其位置作为生成的位置
    /// </summary>
    public class LogicSpawner : MonoBehaviour, ISceneEnter, IInterface
    {
        public enum SpawnType
        {
            LogicGo,
            GroundItem,
        }

        public SpawnType SlelectSpawnType;
        public ItemData entity;
        public bool isStickGround = true;
        public bool isDeleteChild = true;
        public LayerMask JudgeGround;
        public float SpawnProbilty = 1;
        protected Vector3 spawnPos;
        GameObject preloadObject;
        [SerializeField] private GameObject _spawned;
        [FormerlySerializedAs("isSpawnToPause")] public bool isOnEnerSpawn = false;

        private void Awake()
        {
            // This must run in Awake so spawnPos is set before any OnSceneEnter or manual
            // SpawnEntity call reads it.
            FindAndDeletPrefab();
        }

        public virtual void OnSceneEnter(SceneType sceneType)
        {
            if (isOnEnerSpawn == false)
            {
                return;
            }
            SpawnEntity();
        }

        protected virtual GameObject GetSpawnLogic()
        {
            if (SlelectSpawnType == SpawnType.GroundItem)
            {
                // spawnPos is either the value from Awake or the raycast point that SpawnEntity
                // set just before this call.
                return entity.CreateGroundItem(spawnPos);
            }
            else
            {
                return entity.CreateLogicGo(spawnPos);
            }
        }

        public void SpawnEntity()
        {
            // For example, with SpawnProbilty 0.3 a roll of 0.5 exceeds it and nothing spawns; the
            // default of 1 lets every roll pass.
            if (Random.Range(0f, 1f) > SpawnProbilty)
            {
                return;
            }

            if (isStickGround)
            {
                RaycastHit hit;
                // The ray starts 10 units above the spawner and is 100 units long, so ground up to
                // 90 units below the spawner can be found.
                Physics.Raycast(transform.position + Vector3.up * 10, Vector3.down, out hit, 100, JudgeGround);
                // When nothing is hit, the RaycastHit stays default with a null collider.
                if (hit.collider != null)
                {
                    spawnPos = hit.point;
                }
                else
                {
                    spawnPos = transform.position;
                }
            }

            // The random roll and the ground snap still happen when entity is null; only the
            // creation and the hook are skipped.
            if (entity != null)
            {

                OnSpawnEntity(GetSpawnLogic());
            }
        }


        protected virtual void OnSpawnEntity(GameObject entity) { }

        private void OnDrawGizmosSelected()
        {
            SpawnPrefab();
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, 0.1f);
        }

        private void FindAndDeletPrefab()
        {
            bool hasDelet = false;
            // Each deleted child overwrites spawnPos, so with several children the last one
            // enumerated decides the position.
            foreach (Transform item in MyTools.GetChildrenByDeep(transform, 1))
            {
                if (isDeleteChild)
                {
                    preloadObject = item.gameObject;
                    spawnPos = preloadObject.transform.position;
                    DestroyImmediate(preloadObject);
                    hasDelet = true;
                }
            }
            if (hasDelet == false)
            {
                spawnPos = transform.position;
            }
            preloadObject = null;
        }

        private void SpawnPrefab()
        {
            if (isStickGround == false)
            {
                return;
            }
            if (Application.isPlaying)
            {
                return;
            }

        }

    }

}
