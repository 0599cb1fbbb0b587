// Stand-in for the remote API: starts it on the addresses given with --urls.
Dalrazo.Stubs.ApiDeEco.Crea(args).Run();
