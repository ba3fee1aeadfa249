/*
 * Scales a unit uniformly by its z position between two wall depths supplied by the injected
 * GroundLayer25DManager. Show reads the wall depths and hooks UpdateScale onto the OnMove event of
 * every IMovement on the object, so scale updates after each move step. Hide stops updates and
 * unhooks. Each Show subscribes again, so calls must alternate with Hide.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using VContainer;
using VContainer.Unity;
using GameKit.Dependencies.Utilities;

/// <summary>
/// z为最近 大小变大
/// </summary>
public class UnitScaleByZ : UnitBase
{

    [SerializeField]
    private EntityScaleDelta_D _entityScaleDeltaD;

    [Inject]
    private GroundLayer25DManager _groundLayer25DManager;

    private float near_Z;
    private float far_Z;
    private bool isshow;

    private IMovement[] _movements;

    private void UpdateScale()
    {
        if (!isshow) return;
        // Any z nearer than the up wall is clamped to MaxScale.
        if (transform.position.z < near_Z)
        {
            transform.localScale = Vector3.one * _entityScaleDeltaD.MaxScale;
        }
        else
        {
            // far_Z is paired with MinScale and near_Z with MaxScale, so the unit grows as z
            // approaches the up wall.
            float scale = MyMath.Remap(transform.position.z, far_Z, near_Z, _entityScaleDeltaD.MinScale, _entityScaleDeltaD.MaxScale);
            transform.localScale = Vector3.one * scale;

        }
    }

    public override void Show()
    {
        FindUpWall();
        if (gameObject.TryGetInterfaces<IMovement>(out _movements))
        {
            for (int i = 0; i < _movements.Length; i++)
            {
                _movements[i].OnMove += UpdateScale;

            }
        }

    }

    private void FindUpWall()
    {
        near_Z = _groundLayer25DManager.UpWall.transform.position.z;
        far_Z = _groundLayer25DManager.DownWall.transform.position.z;
        isshow = true;

    }



    public override void Hide()
    {
        isshow = false;
        if (_movements != null)
            for (int i = 0; i < _movements.Length; i++)
            {
                _movements[i].OnMove -= UpdateScale;
            }
    }

}
