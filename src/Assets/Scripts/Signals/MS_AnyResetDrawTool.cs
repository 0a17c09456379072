/*
 * Declares a parameterless StrangeIoC signal; listeners subscribe with AddListener and receive no
 * data.
 */
namespace Assets.Scripts.Signals
{
    public class MS_AnyResetDrawTool : strange.extensions.signal.impl.Signal
    {
        public MS_AnyResetDrawTool() : base()
        { }
    }
}
