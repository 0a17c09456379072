/*
 * Declares six parameterless signal types, each with an empty constructor that calls the base.
 * Dispatching any of them passes no data, so listeners learn only that the event fired; what runs
 * depends on the listeners attached to each signal.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_Main_Init : Signal
    {
        public MS_Main_Init() : base ()
        {
        }
    }
    public class MS_Main_DataLoad : Signal
    {
        public MS_Main_DataLoad()
            : base ()
        {
        }
    }
    public class MS_Main_RemotoDataLoad : Signal
    {
        public MS_Main_RemotoDataLoad() : base ()
        {
        }
    }
    public class MS_Main_DataFilter : Signal
    {
        public MS_Main_DataFilter(): base ()
        {
        }
    }
    public class MS_Main_ProjectDataFilter : Signal
    {
        public MS_Main_ProjectDataFilter() : base ()
        {
        }
    }
    public class MS_Main_ProjectDataLoad : Signal
    {
        public MS_Main_ProjectDataLoad(): base ()
        {
        }
    }
}
