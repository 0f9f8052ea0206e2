// Subscribes to the controller's notifications the way a program does on Windows, with the .NET
// runtime's part done by hand: the provider named by ITallalorPicNotifySink_Event's
// [ComEventInterface] is created over a stand-in controller, which then sends the notifications.
namespace Example
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using LanneVik;
    using Stubs;

    public static class Program
    {
        public static void Main()
        {
            ControllerConnectionPoint controller = new ControllerConnectionPoint();
            // The provider type comes from the [ComEventInterface] attribute on the event
            // interface, the same lookup the .NET runtime makes.
            Type provider = typeof(ITallalorPicNotifySink_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            // The provider is built over the controller, whose connection point carries the
            // handlers added below.
            ITallalorPicNotifySink_Event events = (ITallalorPicNotifySink_Event)Activator.CreateInstance(provider, controller);

            // The handler assigns to the ref parameters, which writes back into the sender's
            // variables. The print after the InitConnection send therefore shows "Example" and
            // "notification example" instead of empty strings.
            events.InitConnection += (int connectionId, ref string name, ref string description) =>
            {
                Console.WriteLine($"InitConnection: connection {connectionId}, name '{name}', description '{description}'");
                name = "Example";
                description = "notification example";
            };
            events.NotifyCreated += (int itemType, string itemName, string parentName, ref object itemData) =>
                Console.WriteLine($"NotifyCreated: type {itemType}, '{itemName}' under '{parentName}', data {itemData}");
            // Held in a variable because removal needs this same delegate; a new lambda with the
            // same body would match nothing.
            ITallalorPicNotifySink_NotifyExecutionCompleteEventHandler onComplete = (success, result) =>
                Console.WriteLine($"NotifyExecutionComplete: success {success}, result {result}");
            events.NotifyExecutionComplete += onComplete;

            string connectionName = "", connectionDescription = "";
            controller.Send(sink => sink.InitConnection(1, ref connectionName, ref connectionDescription));
            Console.WriteLine($"InitConnection's handler wrote back: name '{connectionName}', description '{connectionDescription}'");
            // A boxed 42 passed by ref. This handler never assigns itemData, so it is still 42 at
            // the later NotifyCreated send.
            object itemData = 42;
            controller.Send(sink => sink.NotifyCreated(3, "Pump1", "Instrument1", ref itemData));
            controller.Send(sink => sink.NotifyExecutionComplete(true, "Sample1.wiff"));

            // InitConnection and NotifyCreated still have handlers, so only this handler is
            // dropped.
            events.NotifyExecutionComplete -= onComplete;
            Console.WriteLine("NotifyExecutionComplete's handler removed; sending it again");
            // No NotifyExecutionComplete handler is left, so this prints nothing, while the
            // NotifyCreated send for Pump2 still prints.
            controller.Send(sink => sink.NotifyExecutionComplete(false, "Sample2.wiff"));
            controller.Send(sink => sink.NotifyCreated(3, "Pump2", "Instrument1", ref itemData));
        }
    }
}
