/*
 * Holds the current and maximum progress of a download and calls refresh on the attached item
 * after each change, so item must be set before either setter runs. getText turns the ratio into a
 * whole percentage.
 */
using System;

namespace update
{
    /// <summary>
    /// 进度条
    /// </summary>
    public class ProgressValue:IProgress
    {
        public IProgressItem item;
        private int value_;
        private int maxValue;

        public static ProgressValue getInstance
        {
            get
            {
                return new ProgressValue();
            }
        }

        public int getMax
        {
            get { return maxValue; }
            set {
                maxValue = value;
                item.refresh();
            }
        }

        public int getValue
        {
            get { return value_; }
            set { value_ = value;
            item.refresh();
            }
        }

        public string getText
        {
            get {
                // The cast truncates, so 37 of 40 gives 92.5, which is shown as 92%.
                float fRet=(float)getValue / (float)getMax * 100f;
                return string.Format("进度 {0}%", (int)fRet);
            }
        }

    }
}
