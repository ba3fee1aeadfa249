/*
 * Tracks up to nine touch fingers, delivered as numbered Input System actions, and sorts them into
 * fingers that are pressed at all and fingers whose press began off any UI object. Press and
 * release callbacks wired in the constructor feed AddFinger and RemoveFinger, which keep three
 * shared lists in step and raise the screen-press, cancel and swipe events. Query methods read
 * those lists and the per-finger position actions to pick a finger and report its position or drag
 * delta. Dispose unhooks every callback and must be the last call, since it nulls the action set.
 */
using System;
using System.Collections.Generic;
using GARMERO.Utility;
using UnityEngine;
using UnityEngine.InputSystem;

public class MultiTouch : IDisposable
{
    /// <summary>
    /// Holds the most recently constructed tracker; Dispose sets it back to null.
    /// </summary>
    public static MultiTouch instance;

    private MultiTouches _multiTouches;
    /// <summary>
    /// Per-finger press data in press order, so the last entry is the newest finger still held.
    /// </summary>
    private List<FingerData> _activeFingers;
    /// <summary>
    /// Ids of held fingers whose press started outside UI; only these drive drags, swipes and the
    /// screen-press events.
    /// </summary>
    private List<int> _allNoPressButtonsFinger;
    private List<int> _allPressFinger;
    private UtilityPoint _utilityPoint;

    public event Action OnPressScreenStart;
    public event Action OnPressScreenCancle;
    public event Action<Vector2> OnSwipe;

    public float SwipDistance = 100f;

    /// <summary>
    /// Keeps following oldfingerid while it is still an off-UI finger, otherwise switches to the
    /// first one, and returns -1 with a zero vector when there is none. The result is the previous
    /// position minus the current one, so it points opposite to the finger's motion: from (100,200)
    /// to (130,190) it returns (-30,10). The stored drag position is then moved to the current
    /// point, so each call yields only the movement since the last call.
    /// </summary>
    public Vector2 GetScreenDrag(int oldfingerid, out int newFingerid)
    {
        if (_allNoPressButtonsFinger.Count > 0)
            newFingerid = _allNoPressButtonsFinger.Contains(oldfingerid) ? oldfingerid : _allNoPressButtonsFinger[0];
        else
            newFingerid = -1;

        for (int i = 0; i < _activeFingers.Count; i++)
        {
            if (_activeFingers[i].FingerID != newFingerid)
                continue;
            FingerData finger = _activeFingers[i];
            Vector2 current = GetfingerAction(newFingerid).ReadValue<Vector2>();
            Vector2 drag = finger.beginDragPos - current;
            finger.beginDragPos = current;
            // FingerData is a struct, so the changed copy has to be written back into the list.
            _activeFingers[i] = finger;
            return drag;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Same choice rule as GetScreenDrag, but over every held finger, including those that began on
    /// UI.
    /// </summary>
    public bool GetActiveFinger(int oldfingerid, out Vector2 screepos, out int newFingerid)
    {
        bool hasFinger = _allPressFinger.Count > 0;
        if (!hasFinger)
        {
            newFingerid = -1;
            screepos = Vector2.zero;
            return false;
        }
        newFingerid = _allPressFinger.Contains(oldfingerid) ? oldfingerid : _allPressFinger[0];
        screepos = GetfingerAction(newFingerid).ReadValue<Vector2>();
        return true;
    }

    /// <summary>
    /// Same as GetActiveFinger but limited to fingers whose press started off UI.
    /// </summary>
    public bool GetNoPressUI(int oldfingerid, out Vector2 screepos, out int newFingerid)
    {
        bool hasFinger = _allNoPressButtonsFinger.Count > 0;
        if (!hasFinger)
        {
            newFingerid = -1;
            screepos = Vector2.zero;
            return false;
        }
        newFingerid = _allNoPressButtonsFinger.Contains(oldfingerid) ? oldfingerid : _allNoPressButtonsFinger[0];
        screepos = GetfingerAction(newFingerid).ReadValue<Vector2>();
        return true;
    }

    private bool JudgeFingerIsNotPressUi(int oldfingerid)
    {
        return _allNoPressButtonsFinger.Count > 0 && _allNoPressButtonsFinger.Contains(oldfingerid);
    }

    /// <summary>
    /// Records the press time and start position, then counts the finger as a screen press only if
    /// its position is not over a UI object. OnPressScreenStart is raised only in that case, so
    /// touches that land on UI raise no event.
    /// </summary>
    private void AddFinger(int fingerID)
    {
        _activeFingers.Add(new FingerData(fingerID, Time.unscaledTime, GetfingerAction(fingerID).ReadValue<Vector2>()));
        _allPressFinger.Add(fingerID);
        if (!_utilityPoint.IsPointerOverGameObject(GetfingerAction(fingerID).ReadValue<Vector2>())
            && !_allNoPressButtonsFinger.Contains(fingerID))
        {
            _allNoPressButtonsFinger.Add(fingerID);
            OnPressScreenStart?.Invoke();
        }
    }

    private void RemoveFinger(int fingerID)
    {
        for (int i = 0; i < _activeFingers.Count; i++)
        {
            FingerData finger = _activeFingers[i];
            if (finger.FingerID != fingerID)
                continue;

            // Swipes are checked only for fingers still in the off-UI list, so a finger removed
            // there by RegistFingerButton can never swipe.
            if (JudgeFingerIsNotPressUi(finger.FingerID))
            {
                Vector2 endPos = GetfingerAction(finger.FingerID).ReadValue<Vector2>();
                Vector2 direction = (endPos - finger.beginPos).normalized;
                float distance = Vector2.Distance(endPos, finger.beginPos);
                float duration = Time.unscaledTime - finger.PressTime;
                // Speed is pixels per second from press to release: 300 px in 0.2 s gives 1500.
                // When no time has passed, the float division gives infinity, and only the
                // distance check decides.
                float speed = distance / duration;
                // The swipe must also travel more than 5% of the screen width, for example 54 px
                // on a screen 1080 px wide.
                float minDistance = Screen.width * 0.05f;
                if (speed > GameSetting.GetSetting<float>("SwimpSpeed") && distance > minDistance)
                {
                    Debug_M.Log("Swip");
                    OnSwipe?.Invoke(direction);
                }
            }
            _activeFingers.RemoveAt(i);
            _allPressFinger.Remove(fingerID);
        }

        // The cancel event fires only for a finger that was counted as a screen press, which
        // matches the start event raised in AddFinger.
        if (_allNoPressButtonsFinger.Contains(fingerID))
        {
            _allNoPressButtonsFinger.Remove(fingerID);
            OnPressScreenCancle?.Invoke();
        }
    }

    /// <summary>
    /// The nine callback pairs turn the action events into numeric ids from 1 to 9, the same ids
    /// GetfingerAction maps to position actions.
    /// </summary>
    private void AddFinger1(InputAction.CallbackContext context) => AddFinger(1);
    private void RemoveFinger1(InputAction.CallbackContext context) => RemoveFinger(1);
    private void AddFinger2(InputAction.CallbackContext context) => AddFinger(2);
    private void RemoveFinger2(InputAction.CallbackContext context) => RemoveFinger(2);
    private void AddFinger3(InputAction.CallbackContext context) => AddFinger(3);
    private void RemoveFinger3(InputAction.CallbackContext context) => RemoveFinger(3);
    private void AddFinger4(InputAction.CallbackContext context) => AddFinger(4);
    private void RemoveFinger4(InputAction.CallbackContext context) => RemoveFinger(4);
    private void AddFinger5(InputAction.CallbackContext context) => AddFinger(5);
    private void RemoveFinger5(InputAction.CallbackContext context) => RemoveFinger(5);
    private void AddFinger6(InputAction.CallbackContext context) => AddFinger(6);
    private void RemoveFinger6(InputAction.CallbackContext context) => RemoveFinger(6);
    private void AddFinger7(InputAction.CallbackContext context) => AddFinger(7);
    private void RemoveFinger7(InputAction.CallbackContext context) => RemoveFinger(7);
    private void AddFinger8(InputAction.CallbackContext context) => AddFinger(8);
    private void RemoveFinger8(InputAction.CallbackContext context) => RemoveFinger(8);
    private void AddFinger9(InputAction.CallbackContext context) => AddFinger(9);
    private void RemoveFinger9(InputAction.CallbackContext context) => RemoveFinger(9);

    public MultiTouch()
    {
        instance = this;
        _utilityPoint = new UtilityPoint();
        Debug_M.Log($"New MultiTouch,hashcode:{GetHashCode()}");
        _multiTouches = new MultiTouches();
        _multiTouches.Enable();
        // The lists are created here because every callback wired below reads and changes them.
        _activeFingers = new List<FingerData>();
        _allPressFinger = new List<int>();
        _allNoPressButtonsFinger = new List<int>();

        var touches = _multiTouches.touches;
        touches.Finger_1.started += AddFinger1;
        touches.Finger_1.canceled += RemoveFinger1;
        touches.Finger_2.started += AddFinger2;
        touches.Finger_2.canceled += RemoveFinger2;
        touches.Finger_3.started += AddFinger3;
        touches.Finger_3.canceled += RemoveFinger3;
        touches.Finger_4.started += AddFinger4;
        touches.Finger_4.canceled += RemoveFinger4;
        touches.Finger_5.started += AddFinger5;
        touches.Finger_5.canceled += RemoveFinger5;
        touches.Finger_6.started += AddFinger6;
        touches.Finger_6.canceled += RemoveFinger6;
        touches.Finger_7.started += AddFinger7;
        touches.Finger_7.canceled += RemoveFinger7;
        touches.Finger_8.started += AddFinger8;
        touches.Finger_8.canceled += RemoveFinger8;
        touches.Finger_9.started += AddFinger9;
        touches.Finger_9.canceled += RemoveFinger9;
    }

    public bool IsFingerHaveNoUIButton(int fingerid)
    {
        return _allNoPressButtonsFinger.Contains(fingerid);
    }

    /// <summary>
    /// Only the default UsingState has an effect: it stops the finger from counting as a screen
    /// press. Its later release then raises neither OnPressScreenCancle nor a swipe.
    /// </summary>
    public void RegistFingerButton(int fingerid, UsingState usingState)
    {
        if (usingState == default(UsingState))
            _allNoPressButtonsFinger.Remove(fingerid);
    }

    /// <summary>
    /// Any id outside 1 to 9 returns null. The callers in this class pass only ids taken from the
    /// lists, which are filled with 1 to 9.
    /// </summary>
    public InputAction GetfingerAction(int fingerid)
    {
        var touches = _multiTouches.touches;
        switch (fingerid)
        {
            case 1: return touches.Finger_pos_1;
            case 2: return touches.Finger_pos_2;
            case 3: return touches.Finger_pos_3;
            case 4: return touches.Finger_pos_4;
            case 5: return touches.Finger_pos_5;
            case 6: return touches.Finger_pos_6;
            case 7: return touches.Finger_pos_7;
            case 8: return touches.Finger_pos_8;
            case 9: return touches.Finger_pos_9;
            default: return null;
        }
    }

    /// <summary>
    /// Returns the id of the newest finger still held, or -1 when none is down.
    /// </summary>
    public int GetFreeFinger()
    {
        if (_activeFingers.Count <= 0)
            return -1;
        int lastIndex = _activeFingers.Count - 1;
        Debug_M.Log($"Pressfinger:{lastIndex},hashcode:{GetHashCode()}");
        return _activeFingers[lastIndex].FingerID;
    }

    /// <summary>
    /// Clears all three lists, unsubscribes each handler, then disables and disposes the action
    /// set. Afterwards any query that reads a position fails, because _multiTouches is null.
    /// </summary>
    public void Dispose()
    {
        instance = null;
        Debug_M.Log($"MultityTouch Dispose,hashcode:{GetHashCode()}");
        _activeFingers.Clear();
        _allPressFinger.Clear();
        _allNoPressButtonsFinger.Clear();

        var touches = _multiTouches.touches;
        touches.Finger_1.started -= AddFinger1;
        touches.Finger_1.canceled -= RemoveFinger1;
        touches.Finger_2.started -= AddFinger2;
        touches.Finger_2.canceled -= RemoveFinger2;
        touches.Finger_3.started -= AddFinger3;
        touches.Finger_3.canceled -= RemoveFinger3;
        touches.Finger_4.started -= AddFinger4;
        touches.Finger_4.canceled -= RemoveFinger4;
        touches.Finger_5.started -= AddFinger5;
        touches.Finger_5.canceled -= RemoveFinger5;
        touches.Finger_6.started -= AddFinger6;
        touches.Finger_6.canceled -= RemoveFinger6;
        touches.Finger_7.started -= AddFinger7;
        touches.Finger_7.canceled -= RemoveFinger7;
        touches.Finger_8.started -= AddFinger8;
        touches.Finger_8.canceled -= RemoveFinger8;
        touches.Finger_9.started -= AddFinger9;
        touches.Finger_9.canceled -= RemoveFinger9;

        _multiTouches.Disable();
        _multiTouches.Dispose();
        _multiTouches = null;
    }

    /// <summary>
    /// beginPos stays fixed for the swipe check, while beginDragPos moves forward on each
    /// GetScreenDrag call.
    /// </summary>
    private struct FingerData
    {
        public int FingerID;
        public float PressTime;
        public Vector2 beginPos;
        public Vector2 beginDragPos;

        public FingerData(int fingerID, float pressTime, Vector2 beginPos)
        {
            FingerID = fingerID;
            PressTime = pressTime;
            this.beginPos = beginPos;
            beginDragPos = beginPos;
        }
    }
}
