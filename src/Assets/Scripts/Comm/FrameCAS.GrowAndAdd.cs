/*
 * Places bars, glass panes and leaves in a frame split into three columns: a center column between
 * two inner bars, and left and right side columns between the outer frame and those inner bars.
 * Each public override tests the mouse x against the three column ranges and hands the call to a
 * Center, Left or Right variant. GrowBar and GrowGlass fall back to the left variant when the
 * mouse is in no range, while the Add methods return null there. The Grow variants scan that
 * column's bar lists for the nearest bars around the mouse, write a preview rectangle into the ref
 * points and report the bounding bars through out parameters.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public partial class FrameCAS : Frame
    {
        /// <summary>
        /// Picks the column from the mouse x alone; y plays no part here. Example with P1M.x 0,
        /// WidthM 3, arcInSFrameDis 0.5, _mullionWidthM 0.06, HalfMullionWidthM 0.03, _frameWidthM
        /// 0.05: the center range is 0.59..2.41, the left range 0.08..0.47 and the right range
        /// 2.53..2.92.
        /// </summary>
        public override void GrowBar(ref Vector2 hp1, ref Vector2 hp2, out Bar minBar, out Bar maxBar, LineBarType _barType, Vector3 mousePosition)
        {
            // The extra half mullion on each range end keeps a new bar, which is one mullion wide
            // and centered on the mouse, from overlapping the inner bar or frame that bounds the
            // column.
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                GrowBarCenter(ref hp1, ref hp2, out minBar, out maxBar, _barType, mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                GrowBarLeft(ref hp1, ref hp2, out minBar, out maxBar, _barType, mousePosition);
            }

            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                GrowBarRight(ref hp1, ref hp2, out minBar, out maxBar, _barType, mousePosition);
            }
            else
            {
                // Reached for the gaps between ranges (0.47..0.59 in the example) and for points
                // past the frame. Those cases are computed as if the mouse were in the left
                // column.
                GrowBarLeft(ref hp1, ref hp2, out minBar, out maxBar, _barType, mousePosition);
            }
        }


        /// <summary>
        /// 生成拉条的时候 鼠标在中间
        /// </summary>
        public void GrowBarCenter(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar,
            LineBarType _barType, Vector3 mousePosition)
        {
            var worldPos = mousePosition;
            // Assigned first so the out parameters are always set. For a bar type that is neither
            // Horizental nor Vertical, both stay null and the ref points are left unchanged.
            minBar = maxBar = null;


            if (_barType == LineBarType.Horizental)
            {
                // Starting limits used when no vertical bar is nearer: one mullion inside the
                // arcInSFrameDis offset from each side of the frame. With the example numbers
                // these are 0.56 and 2.44.
                var x1Max = P1M.x + arcInSFrameDis + _mullionWidthM;
                var x2Min = P1M.x + WidthM - arcInSFrameDis - _mullionWidthM;

                // Default end bars, matching the starting limits, are the two inner bars that
                // bound the center column.
                var _attachLeftBar = inLeftBar;
                var _attachRightBar = inRightBar;



              
                // Only vertical bars whose y range strictly contains the mouse y can cut the new
                // horizontal bar. Left of the mouse, the largest right edge wins; right of it, the
                // smallest left edge wins. Example, mouse x 1.6 and bars with right edges 1.0 and
                // 1.4: x1Max goes 0.56 to 1.0 to 1.4 in either list order. A bar whose edge equals
                // the mouse coordinate exactly fails both strict tests and is ignored.
                VBarList.ForEach(x =>
                {
                    if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                    {
                     

                        //取与拉条同线的最大左位置竖向拉条点
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                _attachLeftBar = x;
                            }

                        }
                        //取与拉条同线的最小右位置竖向拉条点
                        if (x.P2M.x > worldPos.x)
                        {
                            // A bar counts as right of the mouse when its right edge is past the
                            // mouse x, and its left edge then becomes the candidate limit.
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                _attachRightBar = x;
                            }
                        }
                    }
                });

                // _barP1 receives the lower-left corner and _barP2 the upper-right corner. The
                // height is one mullion centered on the mouse; for mouse y 1.02 that gives
                // 0.99..1.05.
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;

                //自动吸附竖向拉条
                if (VirtualCCHelper.AutoAdsorptive)
                {
                   // With snapping on, the horizontal bar in HBarList whose attached object is
                   // nearest in y, within BarAdsorptiveValue, sets the height instead. OrderBy is
                   // stable, so on a tie the earlier list entry wins. Example: limit 0.05, mouse y
                   // 1.02, an object at y 1.0 is 0.02 away, so the bar spans 0.97..1.03.
                   var f = HBarList.Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y)).ToList().FirstOrDefault();
                    if (f != null)
                    {
                        _barP1.y = f.AttachObject.transform.position.y - _mullionWidthM * .5f;
                        _barP2.y = f.AttachObject.transform.position.y + _mullionWidthM * .5f;
                    }
                }

                // These report which bars the new bar ends against; they are the defaults when no
                // scanned bar was nearer.
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)
            {
                // The lower limit is the inner edge of the bottom frame. The upper limit is
                // HeightM plus inArcOutYOffset, less one mullion. The top defaults to arcInBar.
                var y1Max = P1M.y + _frameWidthM;
                var y2Min = P1M.y + HeightM + inArcOutYOffset - _mullionWidthM;

                Bar _attachBottomBar = bottomBar;
                Bar _attachTopBar = arcInBar;



                // Same nearest-neighbor search turned on its side: horizontal bars that strictly
                // span the mouse x are checked. The highest top edge below the mouse and the
                // lowest bottom edge above it bound the new vertical bar.
                HBarList.ForEach(x =>
                {
                    if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                    {
                        //取与拉条同线的最大下位置横着拉条点
                        if (x.P2M.y < worldPos.y)
                        {
                            if (x.P2M.y > y1Max)
                            {
                                y1Max = x.P2M.y;
                                _attachBottomBar = x;
                            }

                        }
                        //取与拉条同线的最小上位置横着拉条点
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P1M.y < y2Min)
                            {
                                y2Min = x.P1M.y;
                                _attachTopBar = x;
                            }

                        }
                    }
                });

                // The width is one mullion centered on the mouse x, and the height runs between
                // the two limits found.
                _barP1.y = y1Max;
                _barP2.y = y2Min;
                _barP1.x = worldPos.x - HalfMullionWidthM;
                _barP2.x = worldPos.x + HalfMullionWidthM;

                //自动吸附横着拉条
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // Snapping for vertical bars aligns the x to the nearest vertical bar's
                    // attached object within BarAdsorptiveValue, replacing the centered width.
                    var f = VBarList.Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x)).ToList().FirstOrDefault();
                    if (f != null)
                    {
                        _barP1.x = f.AttachObject.transform.position.x - _mullionWidthM * .5f;
                        _barP2.x = f.AttachObject.transform.position.x + _mullionWidthM * .5f;
                    }
                }

                // The bottom and top bars found, or bottomBar and arcInBar when nothing was
                // nearer, are returned as minBar and maxBar.
                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
            }
        }

        /// <summary>
        /// 生成拉条的时候 鼠标在左侧区域
        /// </summary>
        public void GrowBarLeft(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar,
            LineBarType _barType, Vector3 mousePosition)
        {
            var worldPos = mousePosition;
            // Set first so every path assigns the out parameters; an unknown bar type leaves both
            // null and the ref points unchanged.
            minBar = maxBar = null;

            if (_barType == LineBarType.Horizental)
            {
                // The left column runs from the inner face of the left frame to the arcInSFrameDis
                // offset, bounded by leftBar and inLeftBar by default. Only the CASLeft lists are
                // scanned, so bars in the other columns cannot limit it.
                var x1Max = P1M.x + _frameWidthM;
                var x2Min = P1M.x + arcInSFrameDis;

                var _attachLeftBar = leftBar;
                var _attachRightBar = inLeftBar;

                VBarListCASLeft.ForEach(x =>
                {
                    // Only vertical bars in the left column whose y range strictly contains the
                    // mouse y are candidates; nearest left and right edges win as in the center
                    // case.
                    if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                    {
                        //取与拉条同线的最大左位置竖向拉条点
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                _attachLeftBar = x;
                            }

                        }
                        //取与拉条同线的最小右位置竖向拉条点
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                _attachRightBar = x;
                            }

                        }
                    }
                });

                // Lower-left and upper-right corners of the preview: the x limits found, and a
                // height of one mullion centered on the mouse y.
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;

                //自动吸附竖向拉条
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // Snapping looks only at horizontal bars of the left column, taking the
                    // nearest within BarAdsorptiveValue of the mouse y.
                    var f = HBarListCASLeft.Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y))
                        .ToList().FirstOrDefault();
                    if (f != null)
                    {
                        _barP1.y = f.AttachObject.transform.position.y - _mullionWidthM * .5f;
                        _barP2.y = f.AttachObject.transform.position.y + _mullionWidthM * .5f;
                    }
                }

                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)
            {
                var y1Max = P1M.y + _frameWidthM;
                // Math.Max takes the higher of the two possible tops. With HeightM 2, an offset of
                // -0.2 gives 2, while an offset of 0.3 gives 2.3. Unlike the center column, no
                // mullion is subtracted here.
                var y2Min = Math.Max(P1M.y + HeightM, P1M.y + HeightM + inArcOutYOffset);

                Bar _attachBottomBar = bottomBar;
                // The upper default is inLeftTopBar rather than arcInBar, because the side column
                // has its own top bar.
                Bar _attachTopBar = inLeftTopBar;



                // Scans only horizontal bars of the left column that strictly span the mouse x,
                // keeping the nearest one below and the nearest one above.
                HBarListCASLeft.ForEach(x =>
                {
                    if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                    {
                        //取与拉条同线的最大下位置横着拉条点
                        if (x.P2M.y < worldPos.y)
                        {
                            if (x.P2M.y > y1Max)
                            {
                                y1Max = x.P2M.y;
                                _attachBottomBar = x;
                            }

                        }
                        //取与拉条同线的最小上位置横着拉条点
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P1M.y < y2Min)
                            {
                                y2Min = x.P1M.y;
                                _attachTopBar = x;
                            }

                        }
                    }
                });

                // Height from the two y limits; width one mullion centered on the mouse x.
                _barP1.y = y1Max;
                _barP2.y = y2Min;
                _barP1.x = worldPos.x - HalfMullionWidthM;
                _barP2.x = worldPos.x + HalfMullionWidthM;

                //自动吸附横着拉条
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // Vertical snapping is also limited to the left column's own vertical bars.
                    var f = VBarListCASLeft.Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x))
                        .ToList().FirstOrDefault();
                    if (f != null)
                    {
                        _barP1.x = f.AttachObject.transform.position.x - _mullionWidthM * .5f;
                        _barP2.x = f.AttachObject.transform.position.x + _mullionWidthM * .5f;
                    }
                }

                // Bottom and top bars bounding the new vertical bar, defaulting to bottomBar and
                // inLeftTopBar.
                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
            }
        }

        /// <summary>
        /// 生成拉条的时候 鼠标在右侧区域
        /// </summary>
        public void GrowBarRight(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar,
            LineBarType _barType, Vector3 mousePosition)
        {
            var worldPos = mousePosition;
            // Ensures the out parameters are assigned; an unknown bar type returns with both null.
            minBar = maxBar = null;


            if (_barType == LineBarType.Horizental)
            {
                // Mirror of the left column: from the arcInSFrameDis offset measured from the
                // right side out to the inner face of the right frame. The defaults are inRightBar
                // and rightBar.
                var x1Max = P1M.x + WidthM - arcInSFrameDis;
                var x2Min = P1M.x + WidthM - _frameWidthM;

                var _attachLeftBar = inRightBar;
                var _attachRightBar = rightBar;

                // Only the right column's vertical bars are scanned, with the same strict y-span
                // test and nearest-edge rule.
                VBarListCASRight.ForEach(x =>
                {
                    if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                    {
                        //取与拉条同线的最大左位置竖向拉条点
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                _attachLeftBar = x;
                            }

                        }
                        //取与拉条同线的最小右位置竖向拉条点
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                _attachRightBar = x;
                            }

                        }
                    }
                });


                // The preview spans the x limits found, with a height of one mullion centered on
                // the mouse y.
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;

                //自动吸附竖向拉条
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // Snapping draws only on the right column's horizontal bars.
                    var f = HBarListCASRight.Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y))
                        .ToList().FirstOrDefault();
                    if (f != null)
                    {
                        _barP1.y = f.AttachObject.transform.position.y - _mullionWidthM * .5f;
                        _barP2.y = f.AttachObject.transform.position.y + _mullionWidthM * .5f;
                    }
                }

                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)
            {
                var y1Max = P1M.y + _frameWidthM;
                // The higher of HeightM and HeightM plus inArcOutYOffset is used as the top limit,
                // as in the left column.
                var y2Min = Math.Max(P1M.y + HeightM, P1M.y + HeightM + inArcOutYOffset);

                Bar _attachBottomBar = bottomBar;
                // The top default is inRightTopBar for this column.
                Bar _attachTopBar = inRightTopBar;


                // Nearest horizontal bars below and above the mouse within the right column bound
                // the new vertical bar.
                HBarListCASRight.ForEach(x =>
                {
                    if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                    {
                        //取与拉条同线的最大下位置横着拉条点
                        if (x.P2M.y < worldPos.y)
                        {
                            if (x.P2M.y > y1Max)
                            {
                                y1Max = x.P2M.y;
                                _attachBottomBar = x;
                            }

                        }
                        //取与拉条同线的最小上位置横着拉条点
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P1M.y < y2Min)
                            {
                                y2Min = x.P1M.y;
                                _attachTopBar = x;
                            }

                        }
                    }
                });


                // The preview runs between the y limits, with a width of one mullion centered on
                // the mouse x.
                _barP1.y = y1Max;
                _barP2.y = y2Min;
                _barP1.x = worldPos.x - HalfMullionWidthM;
                _barP2.x = worldPos.x + HalfMullionWidthM;

                //自动吸附横着拉条
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // Snaps x to the nearest right-column vertical bar within BarAdsorptiveValue.
                    var f = VBarListCASRight.Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x))
                        .ToList().FirstOrDefault();
                    if (f != null)
                    {
                        _barP1.x = f.AttachObject.transform.position.x - _mullionWidthM * .5f;
                        _barP2.x = f.AttachObject.transform.position.x + _mullionWidthM * .5f;
                    }
                }

                // Reports the bottom and top bars found, or bottomBar and inRightTopBar by
                // default.
                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
            }
        }

        /// <summary>
        /// Uses the same three mouse-x ranges as GrowBar; a mouse outside all of them is handled by
        /// the left column.
        /// </summary>
        public override void GrowGlass(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj, out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                GrowGlassCenter(ref _barP1, ref _barP2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                GrowGlassLeft(ref _barP1, ref _barP2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                GrowGlassRight(ref _barP1, ref _barP2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            }
            else
            {
                GrowGlassLeft(ref _barP1, ref _barP2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            }
        }

        /// <summary>
        /// 生成窗格的时候 鼠标在中间区域
        /// </summary>
        public void GrowGlassCenter(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj,
            out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            // There is no null initialization because all four out parameters are assigned
            // unconditionally at the end.
            var worldPos = mousePosition;

            // The right limit is measured from P2M.x here, while GrowBarCenter measures it from
            // P1M.x plus WidthM.
            var x1Max = P1M.x + arcInSFrameDis + _mullionWidthM;
            var x2Min = P2M.x - arcInSFrameDis - _mullionWidthM;

            var left = inLeftBar;
            var right = inRightBar;

            // Default neighbors are the column's inner bars, arcInBar on top and bottomBar below,
            // used when no scanned bar is nearer.
            Bar up = arcInBar;
            var down = bottomBar;


            // The test depends on the mouse height. At or above P1M.y plus HeightM, a vertical bar
            // counts if its top reaches that height, whether or not it spans the mouse y. Below
            // that height, the bar must strictly span the mouse y. Either way, the nearest edges
            // left and right of the mouse become the pane's x limits.
            VBarList.ForEach(x =>
            {
                if (worldPos.y >= HeightM + P1M.y)
                {
                    if (x.P2M.y >= HeightM + P1M.y)
                    {
                        //取与拉条同线的最大左位置竖向拉条点
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                left = x;
                            }

                        }
                        //取与拉条同线的最小右位置竖向拉条点
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                right = x;
                            }

                        }
                    }

                }
                else if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                {
                    //取与拉条同线的最大左位置竖向拉条点
                    if (x.P2M.x < worldPos.x)
                    {
                        if (x.P2M.x > x1Max)
                        {
                            x1Max = x.P2M.x;
                            left = x;
                        }

                    }
                    //取与拉条同线的最小右位置竖向拉条点
                    if (x.P2M.x > worldPos.x)
                    {
                        if (x.P1M.x < x2Min)
                        {
                            x2Min = x.P1M.x;
                            right = x;
                        }

                    }
                }
            });


            // Unlike a bar, the pane has no mullion-sized extent: it fills the whole gap between
            // the neighbors found.
            _barP1.x = x1Max;
            _barP2.x = x2Min;


            var y1Max = P1M.y + _frameWidthM;
            // The upper limit starts at P1M.y plus HeightM without inArcOutYOffset, so the default
            // pane top is the height of the rectangular part.
            var y2Min = P1M.y + HeightM;

            // Horizontal bars that strictly span the mouse x are checked; the nearest ones below
            // and above set the pane's bottom and top and replace down and up.
            HBarList.ForEach(x =>
            {
                if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                {
                    //取与拉条同线的最大下位置横着拉条点
                    if (x.P2M.y < worldPos.y)
                    {
                        if (x.P2M.y > y1Max)
                        {
                            y1Max = x.P2M.y;
                            down = x;
                        }

                    }
                    //取与拉条同线的最小上位置横着拉条点
                    if (x.P2M.y > worldPos.y)
                    {
                        if (x.P1M.y < y2Min)
                        {
                            y2Min = x.P1M.y;
                            up = x;
                        }

                    }
                }
            });


            // The pane fills the gap between y1Max and y2Min. Example: with a frame bottom at 0.05
            // and a horizontal bar at 1.0..1.06 below a mouse y of 1.5, y1Max becomes 1.06.
            _barP1.y = y1Max;
            _barP2.y = y2Min;


            // The four bars surrounding the pane, whether found or defaulted, are returned.
            leftObj = left;
            rightObj = right;
            upObj = up;
            downObj = down;
        }

        /// <summary>
        /// 生成窗格的时候 鼠标在左侧区域
        /// </summary>
        public void GrowGlassLeft(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj,
            out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            var worldPos = mousePosition;

            // The left column's limits run from the inner left frame face to arcInSFrameDis. The
            // defaults are leftBar, inLeftBar, inLeftTopBar and bottomBar.
            var x1Max = P1M.x + _frameWidthM;
            var x2Min = P1M.x + arcInSFrameDis;

            var left = leftBar;
            var right = inLeftBar;

            var up = inLeftTopBar;
            var down = bottomBar;

            VBarListCASLeft.ForEach(x =>
            {
                // In the side columns the height test includes inArcOutYOffset, so the loose rule
                // for bars that reach the top region starts at HeightM plus that offset.
                if (worldPos.y >= HeightM + P1M.y + inArcOutYOffset)
                {
                    if (x.P2M.y >= HeightM + P1M.y + inArcOutYOffset)
                    {
                        //取与拉条同线的最大左位置竖向拉条点
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                left = x;
                            }

                        }
                        //取与拉条同线的最小右位置竖向拉条点
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                right = x;
                            }

                        }
                    }
                }
                else if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                {
                    //取与拉条同线的最大左位置竖向拉条点
                    if (x.P2M.x < worldPos.x)
                    {
                        if (x.P2M.x > x1Max)
                        {
                            x1Max = x.P2M.x;
                            left = x;
                        }

                    }
                    //取与拉条同线的最小右位置竖向拉条点
                    if (x.P2M.x > worldPos.x)
                    {
                        if (x.P1M.x < x2Min)
                        {
                            x2Min = x.P1M.x;
                            right = x;
                        }

                    }
                }
            });


            // The pane's x extent is the gap between the nearest left-column bars found.
            _barP1.x = x1Max;
            _barP2.x = x2Min;


            var y1Max = P1M.y + _frameWidthM;
            // The top limit again starts at P1M.y plus HeightM, without the offset used in the
            // vertical-bar test above.
            var y2Min = P1M.y + HeightM;

            // Only the left column's horizontal bars can cut the pane vertically.
            HBarListCASLeft.ForEach(x =>
            {
                if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                {
                    //取与拉条同线的最大下位置横着拉条点
                    if (x.P2M.y < worldPos.y)
                    {
                        if (x.P2M.y > y1Max)
                        {
                            y1Max = x.P2M.y;
                            down = x;
                        }

                    }
                    //取与拉条同线的最小上位置横着拉条点
                    if (x.P2M.y > worldPos.y)
                    {
                        if (x.P1M.y < y2Min)
                        {
                            y2Min = x.P1M.y;
                            up = x;
                        }

                    }
                }
            });


            // The pane's y extent runs between the nearest horizontal bars below and above the
            // mouse.
            _barP1.y = y1Max;
            _barP2.y = y2Min;

            leftObj = left;
            rightObj = right;
            upObj = up;
            downObj = down;
        }

        /// <summary>
        /// 生成窗格的时候 鼠标在右侧区域
        /// </summary>
        public void GrowGlassRight(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj,
            out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            var worldPos = mousePosition;

            // Mirror of the left column, from the right-side arcInSFrameDis offset to the inner
            // face of the right frame. The defaults are inRightBar, rightBar, inRightTopBar and
            // bottomBar.
            var x1Max = P1M.x + WidthM - arcInSFrameDis;
            var x2Min = P1M.x + WidthM - _frameWidthM;

            var left = inRightBar;
            var right = rightBar;

            var up = inRightTopBar;
            var down = bottomBar;


            VBarListCASRight.ForEach(x =>
            {
                // Above HeightM plus inArcOutYOffset, any right-column vertical bar whose top
                // reaches that height can limit the pane horizontally.
                if (worldPos.y >= HeightM + P1M.y + inArcOutYOffset)
                {
                    if (x.P2M.y >= HeightM + P1M.y + inArcOutYOffset)
                    {
                        //取与拉条同线的最大左位置竖向拉条点
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                left = x;
                            }

                        }
                        //取与拉条同线的最小右位置竖向拉条点
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                right = x;
                            }

                        }
                    }
                }
                else if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                {
                    //取与拉条同线的最大左位置竖向拉条点
                    if (x.P2M.x < worldPos.x)
                    {
                        if (x.P2M.x > x1Max)
                        {
                            x1Max = x.P2M.x;
                            left = x;
                        }

                    }
                    //取与拉条同线的最小右位置竖向拉条点
                    if (x.P2M.x > worldPos.x)
                    {
                        if (x.P1M.x < x2Min)
                        {
                            x2Min = x.P1M.x;
                            right = x;
                        }

                    }
                }
            });

            // The pane's x extent runs between the nearest right-column bars found.
            _barP1.x = x1Max;
            _barP2.x = x2Min;


            var y1Max = P1M.y + _frameWidthM;
            var y2Min = P1M.y + HeightM;

            // The right column's horizontal bars set the pane's bottom and top, starting from the
            // frame bottom and HeightM.
            HBarListCASRight.ForEach(x =>
            {
                if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                {
                    //取与拉条同线的最大下位置横着拉条点
                    if (x.P2M.y < worldPos.y)
                    {
                        if (x.P2M.y > y1Max)
                        {
                            y1Max = x.P2M.y;
                            down = x;
                        }

                    }
                    //取与拉条同线的最小上位置横着拉条点
                    if (x.P2M.y > worldPos.y)
                    {
                        if (x.P1M.y < y2Min)
                        {
                            y2Min = x.P1M.y;
                            up = x;
                        }

                    }
                }
            });


            // The pane's y extent runs between those limits.
            _barP1.y = y1Max;
            _barP2.y = y2Min;


            leftObj = left;
            rightObj = right;
            upObj = up;
            downObj = down;
        }

        /// <summary>
        /// 为产品添加拉条 根据鼠标中心判断 
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public override BarStruct AddBar(Vector3 mousePosition, BarPosition barType)
        {
            // Uses the same three column ranges; there is no fallback branch here.
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return AddBarCenter(mousePosition, barType);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddBarLeft(mousePosition, barType);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddBarRight(mousePosition, barType);
            }

            // A mouse in a gap between columns or outside the frame adds nothing, and callers get
            // null.
            return null;
        }

        /// <summary>
        /// 添加玻璃窗格 下层选着
        /// </summary>
        public override CCBaseStruct AddGlass(Vector3 mousePosition)
        {
            // Chooses the column for a new glass pane; a position outside the three ranges yields
            // null.
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return AddGlassCenter(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddGlassLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddGlassRight(mousePosition);
            }

            return null;
        }

        public override CCBaseStruct AddGlassLeaf(Vector3 mousePosition)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                // In the center column, placement is left to the Frame base implementation; only
                // the side columns use their own variants.
                return base.AddGlassLeaf(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddGlassLeafLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddGlassLeafRight(mousePosition);
            }

            return null;
        }

        /// <summary>
        /// The center column defers to the base Frame logic, while the side columns have their own
        /// variants; other positions return null.
        /// </summary>
        public override CCBaseStruct AddScreenLeaf(Vector3 mousePosition)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddScreenLeaf(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddScreenLeafLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddScreenLeafRight(mousePosition);
            }
            else
            {
                return null;
            }


        }

        public override CCBaseStruct AddLeafInLeaf(Vector3 mousePosition)
        {
            // For leaf-in-leaf, the center column uses the base Frame behavior and the sides use
            // their column-specific methods.
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddLeafInLeaf(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddLeafInLeafLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddLeafInLeafRight(mousePosition);
            }

            return null;
        }


        public override CCBaseStruct AddFlyScreen(Vector3 mousePosition)
        {
            // Fly screens follow the same split: base behavior in the center, column variants on
            // the sides and null elsewhere.
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM &&
                mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddFlyScreen(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddFlyScreenLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM &&
                     mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddFlyScreenRight(mousePosition);
            }

            return null;
        }
    }
}
