/*
 * Opens the GamePass UI the first time a collider enters this trigger; istrigger ignores every
 * later entry.
 */
using MessagePipe;
using UnityEngine;
using VContainer;

public class Logic_GamePassWall : Logic
{
  [Inject]
  private IPublisher<OnGamePassEvent> gamepass;
  private bool istrigger;
  private void OnTriggerEnter(Collider other)
  {
    if (istrigger)
    {
      return;
    }
    ManagerBase<UIManager>.Instance.OpenUI("GamePass");
    istrigger = true;
  }
}
