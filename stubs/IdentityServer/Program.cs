// Stand-in for the identity server (JWT authority) of the ACE services and VALVOZA: see
// IdentityServerHost.cs for what it does and how it is started and configured.
Stubs.IdentityServer.IdentityServerHost.Create(args).Run();
