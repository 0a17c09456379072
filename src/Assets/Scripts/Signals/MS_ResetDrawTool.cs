/*
 * Parameterless signal declared without a constructor, so the implicit default one applies.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
  public class MS_ResetDrawTool:Signal
    {
    }
}
