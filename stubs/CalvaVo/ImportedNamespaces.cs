// Stand-in declarations of the outside namespaces that the program's files import but take
// no type from (their libraries are not available): each is declared so that its using resolves.
namespace CyberLock.API.Diagnostics { }
namespace CyberLock.API.Security.AccessControl { }
namespace CyberLock.NE { }
namespace SyntacticAnalysis { }
namespace AnalysisService { }
namespace LandeRen.API { }
namespace DefenderMonitor { }
namespace BELRETOR.Utils { }
namespace Features { }
namespace CalvaVo.Features.ApplicationVisibility { }
namespace CalvaVo.Features.Transparency { }
