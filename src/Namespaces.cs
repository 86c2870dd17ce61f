// Namespaces that files import and that hold nothing in this code base.
namespace Helper { }
namespace ResData { }
namespace DataTable { }
namespace DataModel { }
namespace Network { }
namespace Cross { }
namespace DormeTix.AssetMgr { }
