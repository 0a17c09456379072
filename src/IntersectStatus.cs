/*
 * Names the three results an intersection test can report; Parallel is the zero default.
 */
using System.Threading.Tasks;

public enum IntersectStatus
{
    Parallel,
    NonCoplanar,
    Intersectant
}
