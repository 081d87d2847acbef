using System;

// Builds the title scene, runs its first frame (the game enters Title), then reads one command a
// line until the input ends: frames N, click NAME, name TEXT, state NAME, ai N TYPE.
var scene = new Scene();
scene.Frames(1);
scene.PrintStatus();
string line;
while ((line = Console.ReadLine()) != null) {
    scene.Command(line);
}
