using UnityEngine;
using Xunit;

// The scripts keep static state for the whole run, as the app does in one process, so the tests
// share one world and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }
}
