/*
 * Delays an action by a number of seconds counted frame by frame. DelayedAction subtracts
 * Time.deltaTime from delayTime each frame and reports the remaining time, then runs the action
 * and marks an IsDoneObject done. Start launches it and polls that object, which converts
 * implicitly to bool, until it turns true.
 */
namespace WM_Network.Test
{
    using System.Collections;
    using UnityEngine;

    public class tempServerTestAdvancedCoroutines : MonoBehaviour
    {
        private IEnumerator Start()
        {
            IsDoneObject isDone = new IsDoneObject();


            StartCoroutine(MyActions.DelayedAction(1.0f, () =>
            {
                print("HUZZAH!");
            }, (timeRemaining) =>
            {
                print(timeRemaining);
            }, isDone));

            // The implicit bool conversion reads the flag each frame, so this loop ends one frame
            // or more after DelayedAction calls SetDone.
            while (!isDone)
            {
                yield return null;
            }

            print("Finished");
        }
    }

    public static class MyActions
    {
        public static IEnumerator DelayedAction(float delayTime, System.Action action, System.Action<float> timeRemaingUpdate = null, IsDoneObject isDone = null)
        {
            while (delayTime > 0)
            {
                // The value reported on the last pass can be zero or negative. For example, 0.02
                // seconds left minus a 0.033-second frame reports -0.013 and ends the loop.
                if (timeRemaingUpdate != null) timeRemaingUpdate(delayTime -= Time.deltaTime);
                yield return null;
            }

            action();

            if (isDone != null) isDone.SetDone();
        }
    }

    public class IsDoneObject
    {
        private bool isDone = false;

        public void SetDone()
        {
            isDone = true;
        }

        // 암시적 형변환을 하는 방법. public static implicit operator {타입변환}(변환값 타입) 해당 형태 반드시 지킬 것.
        public static implicit operator bool(IsDoneObject x)
        {
            // Throws NullReferenceException when x is null.
            return x.isDone;
        }
    }
}
