/*
 * Serializable wrapper holding a single PoolManager reference for the game's settings.
 */
using System;
using Common.Managers.Pool.Impl;

namespace Modules.Game.Core.Data.Objects.Settings
{
    [Serializable]
    public class PoolSettings
    {
        public PoolManager PoolManager;
    }
}
