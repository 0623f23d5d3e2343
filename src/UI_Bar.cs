using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Telranex
{
    /// <summary>
    /// A fill bar: mainFillImage shows the value, animFillImage trails behind it while the value
    /// changes slowly. Fills run in game time on this object; onDone(arg) is called when a fill ends.
    /// </summary>
    public class UI_Bar : MonoBehaviour
    {
        public Image mainFillImage;
        public Image animFillImage;
        [SerializeField]
        private Animation alarmAnimation;
        // Absolute value (for example warmth) at or below which the alarm plays.
        public float alarmValue = 15f;
        private Coroutine curFill;

        public bool IsEnable
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public void SetValueInstant(float value)
        {
            if (curFill != null)
                StopCoroutine(curFill);
            curFill = null;
            mainFillImage.fillAmount = value;
            if (animFillImage != null)
                animFillImage.fillAmount = value;
        }

        /// <summary>
        /// Moves the main fill to value over seconds; the anim fill moves with it.
        /// </summary>
        public void SetValueSlowly(float value, Action<object> onDone, object arg, float seconds)
        {
            StartFill(value, onDone, arg, seconds, false);
        }

        /// <summary>
        /// Like SetValueSlowly, but the background (anim) fill shows the change first: on a rise it
        /// jumps to value and the main fill follows, on a fall the main fill jumps and the anim fill
        /// follows.
        /// </summary>
        public void SetValueSlowlyBackground(float value, Action<object> onDone, object arg, float seconds)
        {
            StartFill(value, onDone, arg, seconds, true);
        }

        public void UpdateAlarmAnimation(float value)
        {
            if (alarmAnimation == null)
                return;
            if (value <= alarmValue)
            {
                if (!alarmAnimation.isPlaying)
                    alarmAnimation.Play();
            }
            else if (alarmAnimation.isPlaying)
            {
                alarmAnimation.Stop();
            }
        }

        private void StartFill(float value, Action<object> onDone, object arg, float seconds, bool background)
        {
            // A hidden bar cannot run a coroutine, so it is set at once.
            if (!gameObject.activeInHierarchy || seconds <= 0f)
            {
                SetValueInstant(value);
                if (onDone != null)
                    onDone(arg);
                return;
            }
            if (curFill != null)
                StopCoroutine(curFill);
            curFill = StartCoroutine(Fill(value, onDone, arg, seconds, background));
        }

        private IEnumerator Fill(float value, Action<object> onDone, object arg, float seconds, bool background)
        {
            Image moving = mainFillImage;
            if (background && animFillImage != null)
            {
                if (value >= mainFillImage.fillAmount)
                {
                    animFillImage.fillAmount = value;
                }
                else
                {
                    mainFillImage.fillAmount = value;
                    moving = animFillImage;
                }
            }
            float start = moving.fillAmount;
            float time = 0f;
            while (time < seconds)
            {
                yield return null;
                time += Time.deltaTime;
                moving.fillAmount = Mathf.Lerp(start, value, time / seconds);
                if (!background && animFillImage != null)
                    animFillImage.fillAmount = mainFillImage.fillAmount;
            }
            // Cleared before the callback, which may start the next fill.
            curFill = null;
            SetValueInstant(value);
            if (onDone != null)
                onDone(arg);
        }
    }
}
