// Why a job or activity failed is told by a Provision (what was missing, or NoRoute), so
// FailReason is another name for Provision: FailReason.NoRoute, .NoMaterial and .Other are
// Provision's own statics.
global using FailReason = Fentato.Dwergheim.Models.Provision;
