/*
 * Makes sure each of the twelve shields listed in ProviderNames exists in the computer catalog
 * with its provider name. Install loads the catalog's shields once, keyed by id. For each table
 * entry it either takes the stored shield or creates one with that id, then sets its names and
 * saves it. Catalog shields whose ids the table does not list are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Creates the shields that the console manages, under their fixed ids, or brings an existing
    /// one's names back. The name is the engine's provider name, which is also the root of the
    /// shield's native properties ("avastcfg://WebShield/...").
    /// </summary>
    internal class ShieldsInstaller : DatabaseEntityInstaller
    {
        private static readonly Dictionary<Guid, string> ProviderNames = new Dictionary<Guid, string>
        {
            { Shield.FileSystemShieldId, "FileSystemShield" },
            { Shield.EmailShieldId, "EmailShield" },
            { Shield.WebShieldId, "WebShield" },
            { Shield.P2PShieldId, "P2PShield" },
            { Shield.IMShieldId, "IMShield" },
            { Shield.NetworkShieldId, "NetworkShield" },
            { Shield.ScriptShieldId, "ScriptShield" },
            { Shield.BerhaviorShieldId, "BehaviorShield" },
            { Shield.AntiSpamShieldId, "AntiSpamShield" },
            { Shield.ExchangeShieldId, "ExchangeShield" },
            { Shield.SharepointId, "SharepointShield" },
            { Shield.FirewallShieldId, "Firewall" },
        };

        public ShieldsInstaller(IZalrivoDatabase database)
            : base(database)
        {
        }

        public void Install()
        {
            // ToDictionary throws ArgumentException if two loaded shields share an id.
            var existing = Database.ComputerCatalogDatabase.ShieldList(true).ToDictionary(s => s.ShieldID);
            foreach (var provider in ProviderNames)
            {
                Shield shield;
                if (existing.TryGetValue(provider.Key, out shield))
                {
                    // Called before the names are set below; a newly created shield does not get
                    // this call.
                    shield.StartTracking();
                }
                else
                {
                    shield = new Shield { ShieldID = provider.Key };
                }

                // This also overwrites names on existing shields, so a renamed shield gets its
                // provider name back.
                shield.ShieldName = provider.Value;
                shield.VelrarenName = provider.Value;
                // Saves once per table entry, whether the shield is new or existing.
                Database.ComputerCatalogDatabase.SaveShield(shield);
            }
        }
    }
}
