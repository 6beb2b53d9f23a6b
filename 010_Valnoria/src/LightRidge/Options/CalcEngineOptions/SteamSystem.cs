/*
 * Serializable wrapper around a single SteamSystemInfos object, which the constructor creates so
 * it is non-null until a caller assigns otherwise.
 */
using System;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class SteamSystem
    {
        private SteamSystemInfos _steamSystemInfos;

        public SteamSystem()
        {
            _steamSystemInfos = new SteamSystemInfos();
        }

        public SteamSystemInfos SteamSystemInfosObj
        {
            get { return _steamSystemInfos; }
            set { _steamSystemInfos = value; }
        }
    }
}
