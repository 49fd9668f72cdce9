// Framework namespaces that the scripts import; nothing of theirs is needed yet.
namespace HyperCasual.Core { }
namespace HyperCasual.Sheet { }
namespace HyperCasual.Audio { }
