// The till program's namespaces that PromoteBll.cs and PromoteForPS.cs import (its pop-up forms and
// its pre-processing library). Nothing in this part uses a type from them.
namespace PubInstance.PopForm { }
namespace BPreDll { }
