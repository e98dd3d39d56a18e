// Stand-in for Firebase Cloud Messaging (push to phones): see FirebaseMessagingHost.cs.
Stubs.FirebaseMessaging.FirebaseMessagingHost.Create(args).Run();
