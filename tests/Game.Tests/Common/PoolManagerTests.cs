/*
 * Checks the pool manager from outside, through its public calls only: pools are added, Preload
 * starts the filling, and a callback reports when it ends, which must come before spawning is
 * tested. Each test rebuilds the scene with Runtime.Reset, so no pool or object carries over
 * between cases. Spawn hands out idle instances, and Despawn hides one and returns it to its pool.
 * Once a limited pool is used up, its limit strategy decides what a further Spawn does.
 */
using Common.Managers.Pool.Impl;
using Common.Managers.Pool.Types.Enum;
using UnityEngine;
using Xunit;

namespace Game.Tests.Common
{
    public class PoolManagerTests
    {
        /// <summary>
        /// Builds a fresh manager with one pool named Gem that preloads two instances and is capped
        /// at two, using the given strategy. It returns once the preloading callback has fired.
        /// </summary>
        static (PoolManager, GameObject) Preloaded(PoolLimitStrategy strategy)
        {
            Runtime.Reset();
            var prefab = new GameObject("Gem");
            prefab.SetActive(false);
            var manager = new GameObject("Pools").AddComponent<PoolManager>();
            manager.AddPool(new GameObjectPool(prefab.transform)
            {
                Name = "Gem", PreloadCount = 2, LimitObjects = true, LimitCount = 2, LimitStrategy = strategy
            });
            bool finished = false;
            manager.SetOnPreloadingFinished(() => finished = true);
            manager.Preload();
            Assert.True(Runtime.RunUntil(() => finished, 10));
            return (manager, prefab);
        }

        [Fact]
        public void PreloadsThenSpawnsIdleInstancesAndTakesBackDespawned()
        {
            var (manager, _) = Preloaded(PoolLimitStrategy.None);
            var first = manager.Spawn("Gem", null, true);
            var second = manager.Spawn("Gem", null, true);

            Assert.NotSame(first, second);
            Assert.True(first.gameObject.activeSelf);
            // Both preloaded instances are out and the cap is two, so under None the third request
            // yields null instead of a new object.
            Assert.Null(manager.Spawn("Gem", null, true));

            manager.Despawn(first);
            Assert.False(first.gameObject.activeSelf);
            // The only idle instance is the one just despawned, so it is the one handed out again.
            Assert.Same(first, manager.Spawn("Gem", null, true));
        }

        [Fact]
        public void PoolsAddedWhilePreloadingRunsArePreloadedToo()
        {
            Runtime.Reset();
            var manager = new GameObject("Pools").AddComponent<PoolManager>();
            bool finished = false;
            manager.SetOnPreloadingFinished(() => finished = true);
            manager.AddPool(new GameObjectPool(new GameObject("Gem").transform) { Name = "Gem", PreloadCount = 1 });
            manager.Preload();
            // These pools are added after Preload has already started, not before it.
            for (int i = 0; i < 32; i++)
            {
                manager.AddPool(new GameObjectPool(new GameObject("Gem" + i).transform) { Name = "Gem" + i, PreloadCount = 1 });
            }

            Assert.True(Runtime.RunUntil(() => finished, 10));
            // Gem31 is the last pool added, so it proves the late additions were all reached.
            Assert.NotNull(manager.Spawn("Gem31", null, true));
        }

        [Fact]
        public void AtItsLimitAPoolRecyclesGrowsOrThrowsByItsStrategy()
        {
            var (recycling, _) = Preloaded(PoolLimitStrategy.Recycle);
            var a = recycling.Spawn("Gem", null, true);
            var b = recycling.Spawn("Gem", null, true);
            var recycled = recycling.Spawn("Gem", null, true);
            Assert.True(recycled == a || recycled == b);

            var (growing, _) = Preloaded(PoolLimitStrategy.Grow);
            var c = growing.Spawn("Gem", null, true);
            var d = growing.Spawn("Gem", null, true);
            var grown = growing.Spawn("Gem", null, true);
            Assert.NotNull(grown);
            Assert.True(grown != c && grown != d);

            var (strict, _) = Preloaded(PoolLimitStrategy.Error);
            strict.Spawn("Gem", null, true);
            strict.Spawn("Gem", null, true);
            // Assert.Throws matches the exact type, so the pool must throw System.Exception
            // itself, not a subclass of it.
            Assert.Throws<System.Exception>(() => strict.Spawn("Gem", null, true));
        }
    }
}
