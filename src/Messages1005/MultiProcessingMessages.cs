namespace torneTec.PlatformManagement.Platforms.Messages1005.MultiProcessingMessages
{
    // The DS1005 has no multiprocessing messages of its own yet; DS1005Platform imports this namespace.
}
