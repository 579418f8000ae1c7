// The SOAP proxies and data types that 008's amt folder (assembly common) already holds are
// used from there.
global using common.amt.RemoteControl;
global using common.amt.Network;
global using common.amt.Wireless;
global using common.amt.Security;
global using common.amt.CircuitBreaker;
