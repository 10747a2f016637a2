// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DevExpress.Utils.Drawing.Animation
{
    public enum AnimationType
    {
        Simple,
        Cycle
    }

    /// <summary>The frame an animation has reached.</summary>
    public class BaseAnimationInfo
    {
        public BaseAnimationInfo(int currentFrame, int framesCount)
        {
            CurrentFrame = currentFrame;
            FramesCount = framesCount;
        }

        public int CurrentFrame { get; private set; }

        public int FramesCount { get; private set; }
    }

    /// <summary>A painted item that animates; its owner steps it by its intervals.</summary>
    public interface IAnimatedItem
    {
        Rectangle AnimationBounds { get; }
        int AnimationInterval { get; }
        int[] AnimationIntervals { get; }
        AnimationType AnimationType { get; }
        int FramesCount { get; }
        bool IsAnimated { get; }
        object Owner { get; }
        void UpdateAnimation(BaseAnimationInfo info);
        int GetAnimationInterval(int frameIndex);
        void OnStart();
        void OnStop();
    }

    /// <summary>Steps the frames of an animated image (a GIF).</summary>
    public class AnimatedImageHelper
    {
        private const int FrameDelayProperty = 0x5100;
        private const int DefaultInterval = 100;
        private Image image;

        public AnimatedImageHelper(Image image)
        {
            Image = image;
        }

        public Image Image
        {
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    ReadFrames();
                }
            }
        }

        public int FramesCount { get; private set; }

        public int[] AnimationIntervals { get; private set; }

        public int AnimationInterval
        {
            get { return AnimationIntervals.Length > 0 ? AnimationIntervals[0] : DefaultInterval; }
        }

        public AnimationType AnimationType
        {
            get { return AnimationType.Cycle; }
        }

        public bool IsAnimated
        {
            get { return FramesCount > 1; }
        }

        public int GetAnimationInterval(int frameIndex)
        {
            return frameIndex >= 0 && frameIndex < AnimationIntervals.Length ? AnimationIntervals[frameIndex] : AnimationInterval;
        }

        /// <summary>Makes the info's frame the image's active frame.</summary>
        public void UpdateAnimation(BaseAnimationInfo info)
        {
            if (IsAnimated)
            {
                image.SelectActiveFrame(FrameDimension.Time, info.CurrentFrame % FramesCount);
            }
        }

        private void ReadFrames()
        {
            FramesCount = 0;
            AnimationIntervals = new int[0];
            if (image == null || !ImageAnimator.CanAnimate(image))
            {
                return;
            }
            FramesCount = image.GetFrameCount(FrameDimension.Time);
            AnimationIntervals = new int[FramesCount];
            byte[] delays = null;
            try
            {
                delays = image.GetPropertyItem(FrameDelayProperty).Value;
            }
            catch (ArgumentException)
            {
            }
            for (int i = 0; i < FramesCount; i++)
            {
                int delay = delays != null && delays.Length >= (i + 1) * 4 ? BitConverter.ToInt32(delays, i * 4) * 10 : DefaultInterval;
                AnimationIntervals[i] = delay > 0 ? delay : DefaultInterval;
            }
        }
    }
}
