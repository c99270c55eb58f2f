// Namespaces the site's files import that hold nothing they use (the files of the first commit
// name them in using lines only). Declared empty here so those lines compile.
namespace JalviNo.CalteNo.Domain.Entities { }
namespace JalviNo.CalteNo.Domain.Admin.IServices { }
namespace JalviNo.CalteNo.Domain.DataStatistics { }
