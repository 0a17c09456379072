/*
 * Plays the open-and-close demonstration for a sash assembly when the play button is pressed. It
 * picks a tween sequence from three things: the sash type, the leaf count in _baseSash.Count, and
 * the exact pathway code string. For most codes it sorts the sash's elements by leaf PathWay and
 * then by P1M.x. It then uses DOTween to slide each leaf's AttachObject along local X from its
 * current spot to EndP1M.x and on to P1M.x, one second per move. Each move starts from the
 * OnComplete callback of the one before, and the innermost callback makes PlayBtn interactable
 * again. Some codes are handed to DoSashTweenMove or DoSpecialSashTweenMove instead of a chain
 * built here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using DG.Tweening;
namespace Assets.Scripts.Views
{
    public partial class CCUIBaseSashView : View
    {
        /// <summary>
        /// Starts the animation and returns as soon as the first tweens of a sequence are created;
        /// every later move runs afterwards from DOTween completion callbacks. The choice is made
        /// in a fixed order: first _baseSash.sashType, then _baseSash.Count, and only then the
        /// exact _pathWayType string. The order in which leaves move is taken from the sorted
        /// element list, not from the code itself.
        /// </summary>
        private void DoPlayAnimation()
        {
            // The button is switched off before any tween is scheduled. In every chain built in
            // this method, the innermost OnComplete switches it back on, so a second press cannot
            // start a new set of tweens on transforms that are still moving. In branches that call
            // DoSashTweenMove or DoSpecialSashTweenMove, this method does not switch the button
            // back on itself.
            PlayBtn.interactable = false;
            // Writes the raw pathway code to the Unity console. The switch statements below
            // compare this same string, so the log shows which case a press will take.
            Debug.Log("Code:"+_baseSash._pathWayType);
            // Glass sashes have a switch for each leaf count. Screen sashes are handled further
            // down by a separate branch that never reads the code beyond logging it.
            if (_baseSash.sashType == SashType.GlassSash)
            {
                // Split is called on _pathWayType directly, so a null code throws
                // NullReferenceException here, before any tween starts. For example,
                // "00-11-20-320" splits into "00", "11", "20" and "320".
                List<string> temp = _baseSash._pathWayType.Split('-').ToList();
                // Keeps only segments exactly two characters long. The example above becomes "00",
                // "11" and "20", and "320" is dropped.
                temp = temp.Where(x => x.Length == 2).ToList();
                // The logged number comes from the filtered segments, 3 in the example. The branch
                // choice below reads _baseSash.Count instead, so the logged value and the branch
                // can disagree.
                Debug.Log("Count:"+temp.Count);
                // Two-leaf glass sashes: four codes get named handling, and every other code goes
                // to the default section.
                if (_baseSash.Count == 2)
                {
                    // A string switch in C# compares whole values with ordinal, case-sensitive
                    // equality. A code with a trailing space, a lowercase letter or reordered
                    // segments matches no case and falls through to default.
                    switch (_baseSash._pathWayType)
                    {
                        // These two codes share one section and both pass 2, the leaf count of
                        // this branch, to DoSashTweenMove.
                        case @"00-11":
                        case @"01-10":
                            DoSashTweenMove(2);
                            break;
                        // These two codes each add a third segment to the codes above and call
                        // DoSpecialSashTweenMove, which takes no argument.
                        case @"00-11-201":
                        case @"01-10-200":
                            DoSpecialSashTweenMove();
                            break;
                        // Any other two-leaf code passes 3, not 2, to DoSashTweenMove. A new
                        // two-leaf code added without its own case therefore takes this call.
                        default:
                            DoSashTweenMove(3);
                            break;
                    }

                }
                else if (_baseSash.Count == 3)
                {
                    // Three-leaf glass sashes. Each local list in this switch has its own name
                    // because all sections of a C# switch share one declaration space. Declaring
                    // the same variable name in two sections is a compile error, so a new case
                    // needs a fresh name.
                    switch (_baseSash._pathWayType)
                    {
                        // These two codes skip the chains built here and pass 3, the branch's leaf
                        // count, to DoSashTweenMove.
                        case @"00-11-22":
                        case @"02-11-20":
                            DoSashTweenMove(3);
                            break;
                        // Order for this code: leaf 0 out and back; then leaf 2 out; leaf 1 out
                        // and back while leaf 2 stays out; then leaf 2 back. That is six
                        // one-second steps, so the button is usable again about six seconds after
                        // the press.
                        case @"00-10-21":
                            // Sorts by the leaf's PathWay and, among equal PathWay values, by
                            // P1M.x ascending. LINQ OrderBy is stable, so elements with equal keys
                            // keep their list order. For example, two leaves that share the lowest
                            // PathWay with P1M.x of -200 and 150 land at index 0 and index 1. Each
                            // element's _sashLeaf must be a SashLeaf, or the cast throws
                            // InvalidCastException. This case reads indices 0 to 2, so the list
                            // needs at least three entries.
                            List<SashElement> _sash10Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            // DOLocalMoveX tweens only localPosition.x of the AttachObject's
                            // transform to the target, over the one-second duration; y and z are
                            // left alone. OnComplete attaches the next step, so nothing else in
                            // this case moves until this tween has finished.
                            _sash10Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash10Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                // The lambdas capture the local sorted list. Every later step
                                // therefore uses the order fixed at the moment of the press, even
                                // if _sashElementList is changed while the chain is running.
                                _sash10Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash10Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    // Leaf 2 opens before leaf 1 here, and its return is held back
                                    // to the last step. It stays at EndP1M.x through the two steps
                                    // in which leaf 1 travels out and back.
                                    _sash10Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash10Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash10Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash10Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                            // Leaf 1 returns to P1M.x while leaf 2 is still at
                                            // EndP1M.x.
                                            _sash10Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash10Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                // Leaf 2's return is the sixth and final tween; its
                                                // OnComplete holds the step that re-enables the
                                                // button.
                                                _sash10Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash10Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Runs when the sixth tween ends, about six seconds
                                                    // after the press, and makes the button pressable
                                                    // again.
                                                    PlayBtn.interactable = true;
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                                    // The break runs as soon as the first tween has been created.
                                    // The method returns long before the chain ends, and the
                                    // nested callbacks go on by themselves.
                                    break;
                        // One leaf at a time in sorted order: leaf 0 out and back, then leaf 1,
                        // then leaf 2. Six steps, about six seconds.
                        case @"00-11-20":
                            // Uses the same sort as every other chain in this method. Index 0 is
                            // the element with the lowest PathWay, and on a tie the one with the
                            // smallest P1M.x.
                            List<SashElement> _sash010Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash010Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash010Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    // Leaf 1 starts only after leaf 0 has come back to P1M.x, so
                                    // no two leaves move at once in this case.
                                    _sash010Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash010Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            // The third leaf's pair of moves makes up steps five
                                            // and six.
                                            _sash010Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash010Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Reached after six tweens, about six seconds after
                                                    // the press.
                                                    PlayBtn.interactable = true;
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // This code sits in the three-leaf branch but drives four leaves, indices
                        // 0 to 3, each out and back in turn. That is eight steps, about eight
                        // seconds, and the element list must hold at least four entries.
                        case @"00-11-20-320":
                            // ToList builds a new sorted list for this case, so the order of
                            // _sashElementList itself is not changed by the sort.
                            List<SashElement> _sash0320Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0320Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0320Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0320Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0320Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0320Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0320Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Index 3 moves only after leaf 2 is back at P1M.x.
                                                    // An index beyond the list's end throws
                                                    // ArgumentOutOfRangeException only when this step is
                                                    // reached, after the earlier leaves have already
                                                    // moved.
                                                    _sash0320Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0320Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            // Runs after the eighth tween, about eight seconds
                                                            // in.
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Five leaves, indices 0 to 4, each out and back in order. Ten one-second
                        // steps, and the list needs at least five entries.
                        case @"00-11-20-320-422":
                            List<SashElement> _sash0320422Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0320422Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0320422Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0320422Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0320422Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0320422Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0320422Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0320422Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0320422Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            // The fifth leaf, index 4, makes up steps nine and
                                                            // ten.
                                                            _sash0320422Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash0320422Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0320422Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{

                                                            // Runs only after all ten tweens have ended, about
                                                            // ten seconds after the press. The run of closing
                                                            // braces that follows ends the ten nested lambdas.
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Nested order: leaf 0 opens and stays open while leaf 1 goes out and
                        // back. Then leaf 0 closes, and leaf 2 goes out and back. Six steps, about
                        // six seconds.
                        case @"00-11-21":
                            List<SashElement> _sash021Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            // Leaf 0's return is not the next step here. It waits until leaf 1 has
                            // made both of its moves.
                            _sash021Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash021Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                    _sash021Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                        // Leaf 0 starts back about three seconds after the press,
                                        // having held EndP1M.x for two steps.
                                        _sash021Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            // Leaf 2 moves alone, after leaves 0 and 1 are both
                                            // back.
                                            _sash021Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash021Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Runs after the sixth tween, about six seconds in.
                                                    PlayBtn.interactable = true;
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Order: leaf 0 out and back; leaf 1 out; leaf 2 out and back while leaf 1
                        // stays out; leaf 1 back; then leaf 3 out and back. Eight steps, about
                        // eight seconds, and index 3 needs at least four elements.
                        case @"00-11-21-320":
                            List<SashElement> _sash0321Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0321Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0321Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0321Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        // Leaf 2 moves while leaf 1 is still held at EndP1M.x.
                                        _sash0321Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                            _sash0321Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                // Leaf 1 returns only after leaf 2 is back, two
                                                // steps after it opened.
                                                _sash0321Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Leaf 3 runs last and alone.
                                                    _sash0321Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0321Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0321Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // A plain sequential chain over four leaves: each leaf goes out and back
                        // before the next one starts, eight steps in all.
                        case @"00-11-22-302":
                            List<SashElement> _sash01122302Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash01122302Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash01122302Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash01122302Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash01122302Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash01122302Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash01122302Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash01122302Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash01122302Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // A sequential chain over five leaves, indices 0 through 4, ten steps. It
                        // has the same step pattern as the other five-segment sequential codes;
                        // only the elements the sort puts at each index differ.
                        case @"00-11-22-302-420":
                            List<SashElement> _sash01122302420Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash01122302420Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash01122302420Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash01122302420Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash01122302420Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash01122302420Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash01122302420Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash01122302420Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash01122302420Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            _sash01122302420Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash01122302420Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122302420Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Four leaves in strict sequence. The body matches the "00-11-22-302" case
                        // step for step; any difference on screen comes from which elements the
                        // sort puts at each index.
                        case @"00-11-22-320":
                            List<SashElement> _sash0112232Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0112232Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0112232Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0112232Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0112232Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0112232Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0112232Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0112232Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0112232Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112232Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Five leaves in strict sequence, ten steps, about ten seconds before the
                        // button returns.
                        case @"00-11-22-340-431":
                            List<SashElement> _sash01122340431Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash01122340431Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash01122340431Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash01122340431Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash01122340431Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash01122340431Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash01122340431Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash01122340431Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash01122340431Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            _sash01122340431Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash01122340431Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01122340431Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Order: leaf 0 out and back; leaf 1 out; leaf 2 out and back while leaf 1
                        // stays out; then leaf 1 back. Six steps.
                        case @"01-10-20":
                            List<SashElement> _sash1020Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash1020Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1020Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash1020Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1020Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash1020Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1020Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        // Leaf 2 starts while leaf 1 is still open.
                                        _sash1020Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1020Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                            _sash1020Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1020Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                // Leaf 1's return is the last move of this case.
                                                _sash1020Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1020Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    PlayBtn.interactable = true;
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Three leaves in strict sequence, 0 then 1 then 2, six steps.
                        case @"01-10-21":
                            List<SashElement> _sash1021Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash1021Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1021Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash1021Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1021Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash1021Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1021Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash1021Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1021Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash1021Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1021Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash1021Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash1021Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    PlayBtn.interactable = true;
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                    // This break ends the "01-10-21" section. It is indented differently but
                    // belongs to the section above.
                    break;
                        // Four leaves in strict sequence, eight steps, about eight seconds.
                        case @"01-10-21-320":
                            List<SashElement> _sash01021320Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash01021320Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash01021320Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash01021320Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash01021320Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash01021320Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash01021320Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash01021320Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash01021320Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash01021320Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Five leaves in strict sequence, ten steps, about ten seconds before the
                        // button returns.
                        case @"01-10-21-320-422":
                            List<SashElement> _sash0102132040422Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0102132040422Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0102132040422Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0102132040422Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0102132040422Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0102132040422Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0102132040422Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0102132040422Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0102132040422Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            _sash0102132040422Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash0102132040422Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132040422Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Four leaves in strict sequence, with the same step pattern as
                        // "01-10-21-320" and "01-10-21-322".
                        case @"01-10-21-321":
                            List<SashElement> _sash010213Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash010213Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash010213Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash010213Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash010213Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash010213Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash010213Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash010213Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash010213Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash010213Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                                 break;
                        // Four leaves in strict sequence, eight steps.
                        case @"01-10-21-322":
                            List<SashElement> _sash0102132Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0102132Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0102132Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0102132Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0102132Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0102132Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0102132Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0102132Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0102132Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0102132Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
        break;
        // Order: leaf 0 out and back; then leaf 2 out; leaf 1 out and back while leaf 2 stays out;
        // leaf 2 back; then leaf 3 out and back. Index 2 moves before index 1, so sorted position
        // alone does not fix the order here.
        case @"01-11-20-322":
                            List<SashElement> _sash0111203Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0111203Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0111203Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    // Leaf 2 opens before leaf 1 and stays at EndP1M.x through the
                                    // two steps leaf 1 takes.
                                    _sash0111203Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0111203Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                            _sash0111203Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                // Leaf 2's return comes only after leaf 1 is back.
                                                _sash0111203Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0111203Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0111203Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0111203Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
        break;
        // Same step order as "01-11-20-322": leaf 0, then leaf 2 opening around leaf 1's
        // out-and-back, then leaf 3. Eight steps.
        case @"01-11-22-302":
                            List<SashElement> _sash011122302Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash011122302Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash011122302Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    // Index 2 moves ahead of index 1, as in the previous case.
                                    _sash011122302Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash011122302Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                            _sash011122302Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                _sash011122302Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash011122302Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash011122302Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011122302Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
        break;
        // Four leaves in strict sequence, eight steps.
        case @"01-12-21-300":
                            List<SashElement> _sash0112213Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0112213Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0112213Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0112213Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0112213Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0112213Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0112213Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0112213Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0112213Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });

       break;
         // Four leaves in strict sequence. The three "01-12-21-30" codes that differ only in their
         // last digit have matching bodies.
         case @"01-12-21-301":
                            List<SashElement> _sash0112213011Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0112213011Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0112213011Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0112213011Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0112213011Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0112213011Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0112213011Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0112213011Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0112213011Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112213011Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                             break;
        // Four leaves in strict sequence, eight steps, about eight seconds.
        case @"01-12-21-302":
                            List<SashElement> _sash011221302Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash011221302Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash011221302Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash011221302Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash011221302Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash011221302Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash011221302Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash011221302Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash011221302Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash011221302Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Order: leaves 0, 1 and 2 each out and back; then leaf 3 out; leaf 4 out
                        // and back while leaf 3 stays out; then leaf 3 back. Ten steps. This
                        // list's name has no leading underscore; any name not used elsewhere in
                        // the switch works.
                        case @"01-12-23-301-402":
                             List<SashElement> sash0112333011402Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            sash0112333011402Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                sash0112333011402Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    sash0112333011402Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        sash0112333011402Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            sash0112333011402Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                sash0112333011402Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Leaf 3 opens here but does not return until leaf 4
                                                    // has made both of its moves.
                                                    sash0112333011402Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        sash0112333011402Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                            sash0112333011402Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                                // Leaf 3's return is the tenth and final tween of
                                                                // this case.
                                                                sash0112333011402Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0112333011402Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                                    PlayBtn.interactable = true;
                                                                });
                                                            });
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Four leaves in strict sequence, eight steps.
                        case @"02-11-20-300":
                            List<SashElement> _sash02112003Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash02112003Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash02112003Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash02112003Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash02112003Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash02112003Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash02112003Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash02112003Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash02112003Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112003Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Five leaves in strict sequence, ten steps.
                        case @"02-11-20-300-422":
                            List<SashElement> _sash021120300422Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash021120300422Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash021120300422Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash021120300422Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash021120300422Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash021120300422Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash021120300422Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash021120300422Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash021120300422Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            _sash021120300422Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash021120300422Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120300422Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Four leaves in strict sequence, eight steps.
                        case @"02-11-20-322":
                            List<SashElement> _sash0211203223Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0211203223Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0211203223Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0211203223Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0211203223Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0211203223Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0211203223Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0211203223Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0211203223Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211203223Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Five leaves in strict sequence, ten steps. The list needs at least five
                        // elements.
                        case @"02-11-20-331-442":
                            List<SashElement> _sash021120331442431Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash021120331442431Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash021120331442431Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash021120331442431Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash021120331442431Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash021120331442431Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash021120331442431Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash021120331442431Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash021120331442431Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            _sash021120331442431Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash021120331442431Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021120331442431Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Order: leaf 0 out and back; leaf 1 out; leaf 2 out and back while leaf 1
                        // stays out; leaf 1 back; then leaf 3 out and back. Eight steps.
                        case @"02-11-21-300":
                            List<SashElement> _sash02112133Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash02112133Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash02112133Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash02112133Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        // Leaf 2 is tweened while leaf 1 is held at EndP1M.x.
                                        _sash02112133Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                            _sash02112133Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                // Leaf 1 closes only after leaf 2 is back.
                                                _sash02112133Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash02112133Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash02112133Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02112133Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });

                        break;
                        // Five leaves in strict sequence, ten steps, about ten seconds.
                        case @"02-11-22-300-402":
                            List<SashElement> _sash0211223004002Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0211223004002Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0211223004002Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0211223004002Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0211223004002Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0211223004002Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0211223004002Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    _sash0211223004002Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0211223004002Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            _sash0211223004002Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                                _sash0211223004002Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211223004002Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                            PlayBtn.interactable = true;
                                                        });});});});});});});});});});
                            break;
                        // Order: leaves 0, 1 and 2 each out and back; then leaf 4 out; leaf 3 out
                        // and back while leaf 4 stays out; then leaf 4 back. Ten steps, and index
                        // 4 is used before index 3.
                        case @"03-12-21-300-401":
                            List<SashElement> _sash0312213004Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0312213004Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[0]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0312213004Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[0]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash0312213004Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash0312213004Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            _sash0312213004Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                _sash0312213004Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Leaf 4 opens ahead of leaf 3, the reverse of the
                                                    // sorted order.
                                                    _sash0312213004Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[4]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                        _sash0312213004Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                                            _sash0312213004Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                                // Leaf 4 returns last, after leaf 3 has come back.
                                                                _sash0312213004Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0312213004Node[4]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                                    PlayBtn.interactable = true;
                                                                });
                                                            });
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Any other three-leaf code passes 3 to DoSashTweenMove, the same as
                        // "00-11-22" and "02-11-20".
                        default:
                            DoSashTweenMove(3);
                        break;
                    }

                }
                else if (_baseSash.Count == 4)
                {
                    // Four-leaf glass sashes move leaves in groups. Several tweens are created
                    // together, and only the last tween of each group gets an OnComplete. Every
                    // tween lasts one second, so a group finishes together, and waiting on the
                    // tagged tween amounts to waiting on all of them. If the durations differed,
                    // the next group would start when the tagged tween ends, which could be before
                    // the others finish.
                    switch (_baseSash._pathWayType)
                    {
                        // Four stages: leaves 0 and 1 open together and then close together; then
                        // leaves 2 and 3 do the same. About four seconds in all.
                        case @"00-11-21-30":
                            List<SashElement> _sash0211Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            // This tween has no OnComplete. Leaf 0 runs alongside leaf 1, and the
                            // chain goes on from leaf 1's callback.
                            _sash0211Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[0]._sashLeaf).EndP1M.x,1f);
                            _sash0211Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0211Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[0]._sashLeaf).P1M.x,1f);
                                _sash0211Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    // The second pair starts only after both leaves of the first
                                    // pair are back at P1M.x.
                                    _sash0211Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sash0211Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sash0211Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[2]._sashLeaf).P1M.x,1f);
                                        _sash0211Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0211Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            // Runs after the fourth stage, about four seconds in.
                                            PlayBtn.interactable = true;
                                        });
                                    });
                                });
                            }); 
                            break;
                        // Six leaves in three pairs (0 and 1, 2 and 3, 4 and 5). Each pair opens
                        // together and then closes together. Six stages, about six seconds, and
                        // the list needs at least six elements.
                        case @"00-11-21-30-420-523":
                            List<SashElement> _sash02110102050234204523Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash02110102050234204523Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[0]._sashLeaf).EndP1M.x,1f);
                            _sash02110102050234204523Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash02110102050234204523Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[0]._sashLeaf).P1M.x,1f);
                                _sash02110102050234204523Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash02110102050234204523Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sash02110102050234204523Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sash02110102050234204523Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[2]._sashLeaf).P1M.x,1f);
                                        _sash02110102050234204523Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          // The third pair starts only after the second pair is
                                          // back at P1M.x.
                                          _sash02110102050234204523Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[4]._sashLeaf).EndP1M.x,1f);
                                        _sash02110102050234204523Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash02110102050234204523Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[4]._sashLeaf).P1M.x,1f);
                                    _sash02110102050234204523Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash02110102050234204523Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    // Runs after the third pair has closed, about six
                                                    // seconds in.
                                                    PlayBtn.interactable = true;
                                                    });
                                        });
                                    });
                                });
                            });
                            }); 
                            break;
                        // Same pairing as the previous case: three pairs in six stages.
                        case @"00-11-21-30-421-522":
                            List<SashElement> _sash021103042150234215522Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash021103042150234215522Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[0]._sashLeaf).EndP1M.x,1f);
                            _sash021103042150234215522Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash021103042150234215522Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[0]._sashLeaf).P1M.x,1f);
                                _sash021103042150234215522Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sash021103042150234215522Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sash021103042150234215522Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sash021103042150234215522Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[2]._sashLeaf).P1M.x,1f);
                                        _sash021103042150234215522Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          _sash021103042150234215522Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[4]._sashLeaf).EndP1M.x,1f);
                                        _sash021103042150234215522Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sash021103042150234215522Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[4]._sashLeaf).P1M.x,1f);
                                    _sash021103042150234215522Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash021103042150234215522Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    PlayBtn.interactable = true;
                                                    });
                                        });
                                    });
                                });
                            });
                            }); 
                            break;
                        // Two stages: the first three sorted elements open together and then close
                        // together, about two seconds in all.
                        case @"00-11-22-33":
                            List<SashElement> _sash0112233Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sash0112233Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112233Node[0]._sashLeaf).EndP1M.x,1f);
                            _sash0112233Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112233Node[1]._sashLeaf).EndP1M.x,1f);
                            // Only this third tween carries OnComplete; with equal one-second
                            // durations, all three end together.
                            _sash0112233Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112233Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sash0112233Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112233Node[0]._sashLeaf).P1M.x,1f);
                                _sash0112233Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112233Node[1]._sashLeaf).P1M.x,1f);
                                _sash0112233Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sash0112233Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    // Runs about two seconds after the press.
                                    PlayBtn.interactable = true;
                                });
                            });
                            break;
                        // Three pairs in sequence, six stages: 0 with 1, 2 with 3, 4 with 5.
                        case @"00-12-22-30-411-512":
                            List<SashElement> _sa001222304115121Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sa001222304115121Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[0]._sashLeaf).EndP1M.x,1f);
                            _sa001222304115121Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sa001222304115121Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[0]._sashLeaf).P1M.x,1f);
                                _sa001222304115121Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sa001222304115121Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sa001222304115121Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sa001222304115121Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[2]._sashLeaf).P1M.x,1f);
                                        _sa001222304115121Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          _sa001222304115121Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[4]._sashLeaf).EndP1M.x,1f);
                                        _sa001222304115121Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sa001222304115121Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[4]._sashLeaf).P1M.x,1f);
                                    _sa001222304115121Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa001222304115121Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                                    PlayBtn.interactable = true;
                                                    });
                                        });
                                    });
                                });
                            });
                            }); 
                            break;
                        // Two pairs, four stages, about four seconds. It has the same shape as
                        // "00-11-21-30".
                        case @"01-10-20-31":
                            List<SashElement> _sa01_10_20_31Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sa01_10_20_31Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[0]._sashLeaf).EndP1M.x,1f);
                            _sa01_10_20_31Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sa01_10_20_31Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[0]._sashLeaf).P1M.x,1f);
                                _sa01_10_20_31Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sa01_10_20_31Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sa01_10_20_31Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sa01_10_20_31Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[2]._sashLeaf).P1M.x,1f);
                                        _sa01_10_20_31Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    PlayBtn.interactable = true;
                                    });
                                });
                                });
                            }); 
                            break;
                        // Three pairs, six stages, about six seconds.
                        case @"01-10-20-31-421-522":
                            List<SashElement> _sa01_10_20_31421522Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sa01_10_20_31421522Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[0]._sashLeaf).EndP1M.x,1f);
                            _sa01_10_20_31421522Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sa01_10_20_31421522Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[0]._sashLeaf).P1M.x,1f);
                                _sa01_10_20_31421522Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sa01_10_20_31421522Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sa01_10_20_31421522Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sa01_10_20_31421522Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[2]._sashLeaf).P1M.x,1f);
                                        _sa01_10_20_31421522Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          _sa01_10_20_31421522Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[4]._sashLeaf).EndP1M.x,1f);
                                        _sa01_10_20_31421522Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sa01_10_20_31421522Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[4]._sashLeaf).P1M.x,1f);
                                    _sa01_10_20_31421522Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01_10_20_31421522Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                        PlayBtn.interactable = true;
                                    });
                                });
                                });
                            });
                            }); 
                            });
                            break;
                        // Three pairs, six stages; the list needs six elements.
                        case @"01-12-22-31-401-502":
                            List<SashElement> _sa01122231401502Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            _sa01122231401502Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[0]._sashLeaf).EndP1M.x,1f);
                            _sa01122231401502Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                _sa01122231401502Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[0]._sashLeaf).P1M.x,1f);
                                _sa01122231401502Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    _sa01122231401502Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[2]._sashLeaf).EndP1M.x,1f);
                                    _sa01122231401502Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       _sa01122231401502Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[2]._sashLeaf).P1M.x,1f);
                                        _sa01122231401502Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          _sa01122231401502Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[4]._sashLeaf).EndP1M.x,1f);
                                        _sa01122231401502Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        _sa01122231401502Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[4]._sashLeaf).P1M.x,1f);
                                    _sa01122231401502Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sa01122231401502Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                        PlayBtn.interactable = true;
                                    });
                                });
                            });
                            });
                            });
                            });
                            break;
                        // Three pairs, six stages. This list's name also has no leading
                        // underscore.
                        case @"02-10-20-32-410-513":
                            List<SashElement> sash0110203241051321Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            sash0110203241051321Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[0]._sashLeaf).EndP1M.x,1f);
                            sash0110203241051321Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                sash0110203241051321Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[0]._sashLeaf).P1M.x,1f);
                                sash0110203241051321Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    sash0110203241051321Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[2]._sashLeaf).EndP1M.x,1f);
                                    sash0110203241051321Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       sash0110203241051321Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[2]._sashLeaf).P1M.x,1f);
                                        sash0110203241051321Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          sash0110203241051321Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[4]._sashLeaf).EndP1M.x,1f);
                                        sash0110203241051321Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        sash0110203241051321Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[4]._sashLeaf).P1M.x,1f);
                                    sash0110203241051321Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash0110203241051321Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                        PlayBtn.interactable = true;
                                    });
                                });
                            });
                            });
                            });
                            });
                            break;
                        // Three pairs, six stages, about six seconds.
                        case @"02-11-21-32-401-502":
                            List<SashElement> sash02112321014021Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            sash02112321014021Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[0]._sashLeaf).EndP1M.x,1f);
                            sash02112321014021Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[1]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                sash02112321014021Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[0]._sashLeaf).P1M.x,1f);
                                sash02112321014021Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[1]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                    sash02112321014021Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[2]._sashLeaf).EndP1M.x,1f);
                                    sash02112321014021Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[3]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                       sash02112321014021Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[2]._sashLeaf).P1M.x,1f);
                                        sash02112321014021Node[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[3]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                          sash02112321014021Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[4]._sashLeaf).EndP1M.x,1f);
                                        sash02112321014021Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[5]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                        sash02112321014021Node[4]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[4]._sashLeaf).P1M.x,1f);
                                    sash02112321014021Node[5]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash02112321014021Node[5]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                        PlayBtn.interactable = true;
                                    });
                                });
                                });
                                });
                            }); 
                            });
                            break;
                            // Same shape as "00-11-22-33": the first three sorted elements open
                            // together and then close together, in two stages of about one second
                            // each.
                            case @"03-12-21-30":
                            List<SashElement> sash03122130Node = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                            sash03122130Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash03122130Node[0]._sashLeaf).EndP1M.x,1f);
                            sash03122130Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash03122130Node[1]._sashLeaf).EndP1M.x,1f);
                            sash03122130Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash03122130Node[2]._sashLeaf).EndP1M.x,1f).OnComplete(()=>{
                                sash03122130Node[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash03122130Node[0]._sashLeaf).P1M.x,1f);
                                sash03122130Node[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash03122130Node[1]._sashLeaf).P1M.x,1f);
                                sash03122130Node[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)sash03122130Node[2]._sashLeaf).P1M.x,1f).OnComplete(()=>{
                                            PlayBtn.interactable = true;
                                });
                            });
                            break;
                        // An unmatched four-sash code runs no tween, so the button is enabled
                        // again at once.
                        default:
                            PlayBtn.interactable = true;
                            break;
                    }
                }
            }
            else if (_baseSash.sashType == SashType.ScreenSash)
            {
                // Screen sashes work out and log the same two-character segment count as glass
                // sashes. The branch choice again reads _baseSash.Count.
                List<string> temp = _baseSash._pathWayType.Split('-').ToList();
                temp = temp.Where(x => x.Length == 2).ToList();
                Debug.Log("Count:"+temp.Count);
                // Two-leaf screen sashes ignore the code and always pass 2 to DoSashTweenMove.
                if (_baseSash.Count == 2)
                {
                    DoSashTweenMove(2);
                }
                else if (_baseSash.Count == 4)
                {
                    // Four-leaf screen sashes use one fixed sequence for every code. Leaves 0 and
                    // 1 open and close together, then leaves 2 and 3 do the same: four stages in
                    // about four seconds. The sort and cast rules match the glass chains, so each
                    // _sashLeaf must be a SashLeaf.
                    List<SashElement> _sashScreenNode = _baseSash._sashElementList.OrderBy(x => ((SashLeaf)x._sashLeaf).PathWay).ThenBy(x => x._sashLeaf.P1M.x).ToList();
                    _sashScreenNode[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[0]._sashLeaf).EndP1M.x, 1f);
                    // The chain goes on from this pair's second tween, which ends together with
                    // the first because both last one second.
                    _sashScreenNode[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[1]._sashLeaf).EndP1M.x, 1f).OnComplete(() =>
                    {
                        _sashScreenNode[0]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[0]._sashLeaf).P1M.x, 1f);
                        _sashScreenNode[1]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[1]._sashLeaf).P1M.x, 1f).OnComplete(() =>
                        {
                            // The second pair starts only once the first pair is back at P1M.x.
                            _sashScreenNode[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[2]._sashLeaf).EndP1M.x, 1f);
                            _sashScreenNode[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[3]._sashLeaf).EndP1M.x, 1f).OnComplete(() =>
                            {
                                _sashScreenNode[2]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[2]._sashLeaf).P1M.x, 1f);
                                _sashScreenNode[3]._sashLeaf.AttachObject.transform.DOLocalMoveX(((SashLeaf)_sashScreenNode[3]._sashLeaf).P1M.x, 1f).OnComplete(() =>
                                {
                                    // Runs after the fourth stage, about four seconds after the
                                    // press.
                                    PlayBtn.interactable = true;
                                });
                            });
                        });
                    });
                }
            }

        }
    }
}
