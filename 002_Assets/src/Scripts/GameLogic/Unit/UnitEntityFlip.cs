/*
 * Turns a horizontal value into a left or right facing by setting the Spine skeleton's ScaleX,
 * with flipNegation inverting the mapping for skeletons drawn facing the other way. GetFace reads
 * the facing back from ScaleX, and OpenJudgeFlip and CloseJudgeFlip gate whether SetFace changes
 * it.
 */
using Spine.Unity;
using UnityEngine;

public class UnitEntityFlip : UnitBase, IFlipAble, IFaceAble
{
    private int face;
    private int beforeFace = 1;
    private SkeletonMecanim sklSkeletonMecanim;

    private SkeletonUtility _skeletonUtility;
    [SerializeField] private bool flipNegation;
    private void Awake()
    {
        sklSkeletonMecanim = transform.gameObject.GetComponentInChildren<SkeletonMecanim>();
        _skeletonUtility = transform.gameObject.GetComponentInChildren<SkeletonUtility>();
    }

    public override void Show()
    {
        _skeletonUtility.flipBy180DegreeRotation = true;
    }

    public override void Hide()
    {
        // Resets the previous facing, so a near-zero value after the next Show faces right.
        beforeFace = 1;
        face = -99;
    }

    public int GetFlipValue()
    {
        // Undoes flipNegation, so it returns the logical facing, 1 or -1, that SetFace set.
        return (int)((flipNegation ? -sklSkeletonMecanim.skeleton.ScaleX : sklSkeletonMecanim.skeleton.ScaleX));
    }


    public int GetFace()
    {
        return GetFlipValue();
    }

    public void SetFace(float value)
    {
        int newFace = 0;
        // Values within 0.01 of zero keep the previous facing. SetFace(0.005f) after SetFace(-2f)
        // leaves ScaleX at -1, or at 1 with flipNegation.
        if (Mathf.Abs(value) < 0.01f)
        {
            newFace = 0;
        }
        else if (value < 0)
        {
            newFace = -1;
        }
        else
        {
            newFace = 1;
        }


        if (!canJudgeFlip) return;

        if (newFace == 0)
        {
            face = beforeFace;
        }
        else
        {
            face = newFace;
        }

        if (face < 0)
        {
            sklSkeletonMecanim.skeleton.ScaleX = (flipNegation ? 1 : -1);
        }
        else
        {
            sklSkeletonMecanim.skeleton.ScaleX = (flipNegation ? -1 : 1);
        }
        beforeFace = face;
        sklSkeletonMecanim.skeleton.SetToSetupPose();
    }

    public void OpenJudgeFlip()
    {
        canJudgeFlip = true;
    }
    public void CloseJudgeFlip()
    {
        canJudgeFlip = false;
    }
    private bool canJudgeFlip = true;

    /// <summary>
    /// 骨骼翻转朝向,此项目骨骼的基本朝向向右,是1,但有时骨骼的基本朝向向左
    /// </summary>
    public bool IsNegation()
    {
        return flipNegation;
    }
}
