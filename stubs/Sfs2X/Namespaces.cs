// Stand-in for the SmartFox 2X client (Sfs2X): namespaces the game names only in `using` lines.
// C# has no empty namespaces, so each holds one internal placeholder class and nothing else.
namespace Sfs2X.Logging { internal class Placeholder { } }
namespace Sfs2X.Util { internal class Placeholder { } }
namespace Sfs2X.Protocol { internal class Placeholder { } }
namespace Sfs2X.Protocol.Serialization { internal class Placeholder { } }
namespace Sfs2X.Exceptions { internal class Placeholder { } }
namespace Sfs2X.Controllers { internal class Placeholder { } }
namespace Sfs2X.Entities.Variables { internal class Placeholder { } }
namespace Sfs2X.Entities.Match { internal class Placeholder { } }
namespace Sfs2X.Entities.Invitation { internal class Placeholder { } }
