using System.Collections.Generic;
using GenericSetup.EventHandlers;

namespace UT008
{
    internal class PartnerSetup : GenericSetup.Program
    {
        internal PartnerSetup(string[] args) : base(args)
        {
            // Runs after the base constructor, so this replaces any handler map it set; the keys
            // are the fixed registration names.
            eventHandlers = new Dictionary<string, IBaseEventHandler>
            {
                { "Setting1EventHandler", new uTorrent.EventHandlers.Setting1EventHandler() },
                { "Setting2EventHandler", new uTorrent.EventHandlers.Setting2EventHandler() }
            };
        }

        public override void Run()
        {
            base.Run();
        }
    }
}
