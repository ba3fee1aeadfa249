/*
 * Player item whose spawn also starts a scripted entrance. The base find-delete-create step
 * returns the player object. The player is then moved to the current level's spawn position,
 * turned to walk right, and player input is set to the default state. A timed action with two
 * callbacks is registered. One callback stops movement and sets input to none. The other sets a
 * slower rightward move, orders it and turns input back on.
 */
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(
    fileName = "Item_Player",
    menuName = "GARMEROFrame/Entity/Item_Player",
    order = 1
)]
public class Item_Player : SingleItemData
{
    public readonly float AutoMoveSpeed = 0.2f;

    public override GameObject FindDeleteCreateGo()
    {
        GameObject playerGo = base.FindDeleteCreateGo();

        PlayerAutoMove(playerGo);

        return playerGo;
    }

    void PlayerAutoMove(GameObject player)
    {
        Debug_M.Log("PlayerAutoMove");
        player.GetInterface<IWalkAble>().SetDirection(Vector3.right);
        player.GetInterface<IWalkAble>().EnableMovement(ControllerState.Default);
        ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.Default);

        // The current level must be a WelvavelLevel; with any other level the cast gives null and
        // reading PlayerSpawnPos throws.
        Vector3 playerSpawnPos = (
            ManagerBase<LevelManager>.Instance.NowLevel as WelvavelLevel
        ).PlayerSpawnPos;
        player.transform.position = playerSpawnPos;
        TimeLineManager.AddTimingAction(
            1,
            (TimeAction _) =>
            {
                player.GetInterface<IWalkAble>().SetDirection(Vector3.zero);
                player.GetInterface<IWalkAble>().EnableMovement(default);
                ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.None);
            },
            (TimeAction _) =>
            {
                // AutoMoveSpeed scales the unit right vector, so with the default the direction
                // becomes (0.2, 0, 0).
                player.GetInterface<IWalkAble>().SetDirection(Vector3.right * AutoMoveSpeed);
                player.GetInterface<IWalkAble>().OrderMove();
                ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.Default);
            }
        );
    }
}
