// Does the engine's and the player's part: plays a level, printing the scene after each step.
using System;

var s = new Scene(args.Length > 0 ? int.Parse(args[0]) : 1);
void Show(string step, float seconds = 0)
{
    Scene.Run(seconds);
    Console.WriteLine($"{step}: {s.State()}");
}

Show("Level start");
s.Enter("ticketcounter");
Show("Ticket counter");
s.player.TicketBtnUp();
Show("Ticket button, 1.4 s later", 1.4f);
// As the level does once the task is done.
s.player.gameObject.SetActive(true);
s.Enter("HyperLoopDoor");
Show("Hyperloop door");
s.player.DoorOpen();
Show("DoorOpen(), from the door's animation");
s.Enter("SeatPoint");
Show("Seat, 1.5 s later", 1.5f);
Show("Seat, 3.5 s later", 2);
Scene.Find("Wall").SetActive(false);
Show("Wall taken away", 1);
