/*
 * Keeps pooled 2D box colliders that serve as ground strips for objects moving through a 2.5D
 * world, with objects at similar depth sharing one strip. Want2DGround adds a needer to an
 * existing strip whose z is within ShowGroundRange, or raycasts down to spawn a new strip at the
 * hit point. In both cases the needer's collision with every active strip is switched off and an
 * OnShow2DGroundLayerEvent naming the chosen strip is published. Each FixedTick returns empty
 * strips to the pool and resizes the rest to span their needers; an edge stops where a ray finds
 * no ground below it, and needers left outside are dropped. Initialize creates the lists,
 * OnEnterScene selects the level's ground data, and OnQuitScene deactivates and forgets all
 * strips.
 */
using System.Collections.Generic;
using DG.Tweening;
using MessagePipe;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using VContainer;


[CreateAssetMenu(fileName = "GroundLayer25DManager", menuName = "GameMain/Manager/GroundLayer25DManager", order = 1)]
public class GroundLayer25DManager : ManagerBase<GroundLayer25DManager>, System.IDisposable
{
    /// <summary>
    /// Largest z distance at which a needer may share an existing strip; it also sets how far a new
    /// strip's top rises above the hit point.
    /// </summary>
    public readonly float ShowGroundRange = 0.2f;
    [SerializeField]
    public readonly float GroundColliderSizeY = 1;
    public readonly float FindGroundRayOffset = 0.2f;
    /// <summary>
    /// Extra width added past the outermost needer on each edge that is still free to grow.
    /// </summary>
    public readonly float FindGroundPadding = 0.5f;
    public GroundLayerData CurrentGroundLayerData;
    public readonly RayData FindGroundRayData;

    /// <summary>
    /// Incremented for every strip created, giving each one its ID and object name; Initialize
    /// resets it to 0.
    /// </summary>
    int groundID;

    public Vector2 WalkZRange;

    /// <summary>
    /// Each access looks the wall or ground object up again from the current level's ground layer
    /// data.
    /// </summary>
    public GameObject UpWall => GameEntry.ImportantEntityManager.GetSenceObject(CurrentGroundLayerData.UpWall);
    public GameObject DownWall => GameEntry.ImportantEntityManager.GetSenceObject(CurrentGroundLayerData.DownWall);
    public GameObject LeftWall => GameEntry.ImportantEntityManager.GetSenceObject(CurrentGroundLayerData.LeftWall);
    public GameObject RightWall => GameEntry.ImportantEntityManager.GetSenceObject(CurrentGroundLayerData.RightWall);
    public GameObject Ground => GameEntry.ImportantEntityManager.GetSenceObject(CurrentGroundLayerData.Ground);

    /// <summary>
    /// Colliders waiting to get a strip again; ReAddGround retries them, and Remove2DGround takes a
    /// needer out.
    /// </summary>
    List<Collider2D> willResetGroundPosNeeder;


    List<NeedCollidObjData> activeColliderGround;

    [Inject]
    ObjectPoolManager _objectPoolManager;

    [Inject]
    IPublisher<OnShow2DGroundLayerEvent> _publisher;
    /// <summary>
    /// Bookkeeping for one strip: min and max hold the last computed edges, and minStop or maxStop
    /// marks an edge that found no ground, so it stays frozen and moves inward at shrinkSpeed units
    /// per second.
    /// </summary>
    class NeedCollidObjData
    {
        public int ID;
        public BoxCollider2D groundCollider2D;
        public List<Collider2D> allNeeder;
        public Vector3 min;
        public Vector3 max;

        public bool maxStop;
        public bool minStop;
        public float shrinkSpeed = 1;
    }

    GameObject Spawn2DColliderGround()
    {
        return GameEntry.ObjectPoolManager.SpawnObject(CurrentGroundLayerData.GroundPrefab);
    }

    /// <summary>
    /// Re-enables contact between the two colliders; CloseCollider2D does the reverse.
    /// </summary>
    public void OpenCollider2D(Collider2D one, Collider2D two)
    {
        Physics2D.IgnoreCollision(one, two, false);
    }

    public void CloseCollider2D(Collider2D one, Collider2D two)
    {
        Physics2D.IgnoreCollision(one, two, true);
    }

    bool isquitSence;
    /// <summary>
    /// 让我们创一块地板片，对吧
    /// </summary>
    public bool Want2DGround(Collider2D neederObjct)
    {
        // After OnQuitScene no strips are handed out until OnEnterScene clears this flag.
        if (isquitSence) { return false; }
        Vector3 needPos = new Vector3(neederObjct.transform.position.x, neederObjct.transform.position.y, neederObjct.transform.position.z);

        // The first strip within range wins; for example, a needer at z 1.1 joins a strip at z 1.0
        // but not one at z 1.3.
        foreach (NeedCollidObjData ground in activeColliderGround)
        {
            if (Mathf.Abs(needPos.z - ground.groundCollider2D.transform.position.z) < ShowGroundRange)
            {
                ground.allNeeder.Add(neederObjct);
                // Collision with every strip, including the one just joined, is switched off; the
                // published event carries the chosen strip and its ID.
                foreach (NeedCollidObjData groundinfo in activeColliderGround)
                {
                    CloseCollider2D(groundinfo.groundCollider2D, neederObjct);
                }
                _publisher.Publish(new OnShow2DGroundLayerEvent(neederObjct.gameObject, ground.groundCollider2D, ground.ID));
                return true;
            }
        }

        // With no strip nearby, this returns false when the downward ray finds no ground.
        return CreateNew2DColliderGround(neederObjct);
    }

    /// <summary>
    /// Switches off collision between the pair, removes the needer from the first strip that uses
    /// this collider and from the retry list; a needer not found in either is ignored.
    /// </summary>
    public void Remove2DGround(Collider2D ground, Collider2D needer)
    {
        CloseCollider2D(ground, needer);
        if (activeColliderGround != null)
        {
            for (int i = 0; i < activeColliderGround.Count; i++)
            {
                if (activeColliderGround[i].groundCollider2D == ground)
                {
                    activeColliderGround[i].allNeeder.Remove(needer);
                    break;
                }
            }
        }

        if (willResetGroundPosNeeder != null)
        {
            for (int i = 0; i < willResetGroundPosNeeder.Count; i++)
            {
                if (willResetGroundPosNeeder[i] == needer)
                {
                    willResetGroundPosNeeder.RemoveAt(i);
                    break;
                }
            }
        }
    }

    bool CreateNew2DColliderGround(Collider2D neederObje)
    {
        // The ray starts at the needer's position; on a miss nothing is spawned.
        if (CurrentGroundLayerData.FindGroundRay.
                Shoot3DGetNear(neederObje.transform.position, out RayHitData groundInfo))
        {
            Vector3 groundPoint = groundInfo.HitPoint;
            GameObject groundObj = Spawn2DColliderGround();

            BoxCollider2D boxCollider2D = groundObj.GetComponent_C<BoxCollider2D>();
            // Height is fixed here; width is set later on each FixedTick by
            // UpdateGroundColliderWidth.
            boxCollider2D.size = new Vector2(boxCollider2D.size.x, GroundColliderSizeY);

            // With GroundColliderSizeY 1 and ShowGroundRange 0.2, the centre sits 0.1 below the
            // hit point, so at unit scale and zero y offset the top edge lies 0.4 above it.
            groundObj.transform.position = groundPoint - Vector3.up * (GroundColliderSizeY / 2 - ShowGroundRange * 2);
            // Both edges start at the needer's position and are free to grow.
            NeedCollidObjData newGroundInfo = new NeedCollidObjData()
            {
                ID = groundID++,
                groundCollider2D = boxCollider2D,
                allNeeder = new List<Collider2D>(),
                min = neederObje.transform.position,
                max = neederObje.transform.position,
                maxStop = false,
                minStop = false,
            };
            newGroundInfo.allNeeder.Add(neederObje);
            activeColliderGround.Add(newGroundInfo);
            groundObj.gameObject.name = $"Ground:{newGroundInfo.ID}";
            foreach (NeedCollidObjData ground in activeColliderGround)
            {
                CloseCollider2D(ground.groundCollider2D, neederObje);
            }
            _publisher.Publish(new OnShow2DGroundLayerEvent(neederObje.gameObject, boxCollider2D, newGroundInfo.ID));
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void Tick()
    {
        base.Tick();
        if (!Application.isPlaying)
        {
            return;
        }
    }

    public override void FixedTick()
    {
        base.FixedTick();

        if (!Application.isPlaying)
        {
            return;
        }

        JudgeNoGround();
    }

    /// <summary>
    /// Iterates backwards so RemoveAt skips no entry; a strip with no needers goes back to the
    /// pool, and every other strip is resized.
    /// </summary>
    void JudgeNoGround()
    {
        if (activeColliderGround == null)
        {
            return;
        }
        for (int i = activeColliderGround.Count - 1; i >= 0; --i)
        {
            NeedCollidObjData groundData = activeColliderGround[i];
            if (groundData.allNeeder.Count == 0)
            {
                activeColliderGround.RemoveAt(i);
                GameEntry.ObjectPoolManager.BackToPool(groundData.groundCollider2D.gameObject);
            }
            else
            {
                UpdateGroundColliderWidth(groundData);
            }
        }
    }

    /// <summary>
    /// Recomputes a strip's horizontal span from its needers and the ground under each edge, then
    /// drops needers that end up outside.
    /// </summary>
    NeedCollidObjData UpdateGroundColliderWidth(NeedCollidObjData groundData)
    {
        if (groundData.allNeeder == null || groundData.allNeeder.Count == 0)
        {
            return groundData;
        }
        // 1. 计算所有需求者的边界
        float minX = groundData.minStop ? groundData.min.x : groundData.allNeeder[0].transform.position.x;
        float maxX = groundData.maxStop ? groundData.max.x : groundData.allNeeder[0].transform.position.x;

        foreach (var needer in groundData.allNeeder)
        {
            float x = needer.transform.position.x;
            if (!groundData.minStop && x < minX)
            {
                minX = x;
            }
            if (!groundData.maxStop && x > maxX)
            {
                maxX = x;
            }
        }

        // 2. 添加额外的边界扩展（可选）
        float padding = FindGroundPadding;
        // Example: needers at x 2 and 5 with both edges free and padding 0.5 give minX 1.5 and
        // maxX 5.5.
        if (!groundData.minStop)
        {
            minX -= padding;
        }
        if (!groundData.maxStop)
        {
            maxX += padding;
        }

        // 3. 获取当前X轴扩展轴的 Y轴值          
        Vector3 leftBase = new Vector3(minX, groundData.groundCollider2D.transform.position.y, groundData.groundCollider2D.transform.position.z);
        // A ray from each edge at the strip's height and depth checks for ground; a miss freezes
        // that edge and pulls it inward by shrinkSpeed times the frame time, and a hit frees it
        // for the next tick.
        CurrentGroundLayerData.GroundJudgeIsNullRay.Shoot3DGetNear(leftBase, out RayHitData leftRay);
        if (!leftRay.IsHit)
        {
            groundData.minStop = true;
            minX += Time.deltaTime * groundData.shrinkSpeed;
        }
        else { groundData.minStop = false; }

        Vector3 rightBase = new Vector3(maxX, groundData.groundCollider2D.transform.position.y, groundData.groundCollider2D.transform.position.z);
        CurrentGroundLayerData.GroundJudgeIsNullRay.Shoot3DGetNear(rightBase, out RayHitData rightRay);
        if (!rightRay.IsHit)
        {
            groundData.maxStop = true;
            maxX -= Time.deltaTime * groundData.shrinkSpeed;
        }
        else { groundData.maxStop = false; }


        groundData.min = new Vector3(minX, groundData.groundCollider2D.transform.position.y, groundData.groundCollider2D.transform.position.z);
        groundData.max = new Vector3(maxX, groundData.groundCollider2D.transform.position.y, groundData.groundCollider2D.transform.position.z);

        // 4. 更新碰撞器宽度和位置
        float newWidth = maxX - minX;
        float centerX = (minX + maxX) / 2;

        Vector3 basePos = new Vector3(centerX, groundData.groundCollider2D.transform.position.y, groundData.groundCollider2D.transform.position.z);

        groundData.groundCollider2D.offset = new Vector2(basePos.x - groundData.groundCollider2D.transform.localPosition.x, groundData.groundCollider2D.offset.y);
        Vector2 size = groundData.groundCollider2D.size;
        size.x = newWidth;
        groundData.groundCollider2D.size = size;

        // The backward loop allows RemoveAt; a needer outside the new edges is dropped and told to
        // clear its ground through I2DColliderIn3DSpace.
        for (int i = groundData.allNeeder.Count - 1; i >= 0; --i)
        {
            Collider2D needer = groundData.allNeeder[i];

            // 判断是否超出范围
            // 放弃这块地板
            if (needer.transform.position.x < minX || needer.transform.position.x > maxX)
            {
                groundData.allNeeder.RemoveAt(i);
                needer.gameObject.GetInterface<I2DColliderIn3DSpace>().ClearGround();
            }
        }

        return groundData;
    }

    /// <summary>
    /// Retries each waiting collider; a collider leaves the list once it is inactive in the
    /// hierarchy or Want2DGround succeeds.
    /// </summary>
    void ReAddGround()
    {
        if (willResetGroundPosNeeder.Count > 0)
        {
            for (int i = willResetGroundPosNeeder.Count - 1; i >= 0; --i)
            {
                Collider2D need = willResetGroundPosNeeder[i];
                if (!need.gameObject.activeInHierarchy || Want2DGround(need))
                {
                    willResetGroundPosNeeder.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Creates both lists and resets IDs; the other methods expect these lists to exist.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();


        activeColliderGround = new List<NeedCollidObjData>();
        willResetGroundPosNeeder = new List<Collider2D>();
        groundID = 0;
    }

    /// <summary>
    /// Takes ground data only when the current level is a WelvavelLevel; otherwise the earlier data
    /// stays in place.
    /// </summary>
    public override void OnEnterScene()
    {
        isquitSence = false;
        base.OnEnterScene();
        if (LevelManager.Instance.NowLevel is WelvavelLevel welvavelLevel)
        {
            CurrentGroundLayerData = welvavelLevel.GroundLayerData;
        }
    }


    /// <summary>
    /// Blocks new strips, deactivates each strip's object and empties both lists; strips are not
    /// returned to the pool here.
    /// </summary>
    public override void OnQuitScene()
    {
        base.OnQuitScene();
        isquitSence = true;
        if (activeColliderGround != null)
            foreach (NeedCollidObjData groundInfo in activeColliderGround)
            {
                groundInfo.groundCollider2D.gameObject.SetActive(false);
            }
        activeColliderGround?.Clear();
        willResetGroundPosNeeder?.Clear();
    }

    /// <summary>
    /// Empties and nulls both lists, which the null checks in Remove2DGround, JudgeNoGround and
    /// OnQuitScene tolerate.
    /// </summary>
    public void Dispose()
    {
        activeColliderGround?.Clear();
        activeColliderGround = null;
        willResetGroundPosNeeder?.Clear();
        willResetGroundPosNeeder = null;
    }
}
