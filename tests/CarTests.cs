using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Driving, getting in and out, crashing into the police and the opening cut scene.</summary>
public class CarTests : SceneTest
{
    /// <summary>
    /// SetParent keeps the world position the collider was made at. The visual mesh is a separate,
    /// unparented object, so the tests can see whether the controller copies the wheel pose onto
    /// it.
    /// </summary>
    static WheelInfo Wheel(CarController car, float x, float z)
    {
        WheelCollider collider = Make<WheelCollider>("Wheel", new Vector3(x, 0, z));
        collider.transform.SetParent(car.transform);
        return new WheelInfo { collider = collider, visual = Blank("WheelMesh").transform };
    }

    /// <summary>
    /// The front axle at z 1.5 steers and the rear axle at z -1.5 drives, so torque checks read the
    /// rear wheels and steering checks read the front ones.
    /// </summary>
    static CarController MakeCar()
    {
        CarController car = Make<CarController>("Car1");
        Add<Rigidbody>(car);
        Add<AudioSource>(car);
        car.lights.brakeLights = Blank("BrakeLights");
        car.smoke.tyreSmoke = Blank("TyreSmoke");
        car.axleInfos = new List<AxleInfo> {
            new AxleInfo { leftWheel = Wheel(car, -1, 1.5f), rightWheel = Wheel(car, 1, 1.5f), steering = true },
            new AxleInfo { leftWheel = Wheel(car, -1, -1.5f), rightWheel = Wheel(car, 1, -1.5f), motor = true } };
        return car;
    }

    /// <summary>Two steps, as the engine and gearbox see the step before.</summary>
    static void Drive(CarController car, float steer, float throttle, float rpm, float velocity)
    {
        foreach (AxleInfo axle in car.axleInfos) axle.leftWheel.collider.rpm = axle.rightWheel.collider.rpm = rpm;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, velocity);
        for (int i = 0; i < 2; i++)
        {
            // Both axes go in before each of the two steps. Otherwise the second step would see no
            // throttle or steering, because the first one ends by clearing Input.
            Input.SetAxis("Horizontal", steer);
            Input.SetAxis("Vertical", throttle);
            StandIn.Step();
        }
    }

    [Fact]
    public void ThrottleAndSteeringReachTheWheelsAndTheirMeshesFollow()
    {
        CarController car = MakeCar();
        Drive(car, 0.5f, 1, 50, 0);
        AxleInfo front = car.axleInfos[0], rear = car.axleInfos[1];
        Assert.Equal(1, car.transmission.gear);
        // The expected torque is halved between the two motor wheels, and the next line checks
        // that the other rear wheel gets the same share.
        Assert.Equal(400 * 3.6f * 3.4f / 2, rear.leftWheel.collider.motorTorque, 1);
        Assert.Equal(rear.leftWheel.collider.motorTorque, rear.rightWheel.collider.motorTorque);
        Assert.Equal(0, front.leftWheel.collider.motorTorque);
        Assert.Equal(21, front.rightWheel.collider.steerAngle, 3);
        Assert.Equal(0, rear.rightWheel.collider.steerAngle);
        Assert.Equal(0, rear.leftWheel.collider.brakeTorque);
        Assert.Equal(front.leftWheel.collider.transform.position, front.leftWheel.visual.position);
        // The stub's GetWorldPose turns the collider's rotation by steerAngle about y, so a mesh
        // yaw of 21 shows that the pose was copied onto the visual.
        Assert.Equal(21, front.leftWheel.visual.eulerAngles.y, 2);
        Assert.False(car.lights.brakeLights.activeSelf);
    }

    [Fact]
    public void TorqueSplitGivesAllToOneEqualAtStartAndMoreToTheSlower()
    {
        CarController car = Make<CarController>();
        // One enabled wheel takes all 100. With three wheels at rpms of 0.5, 100 and -200, the 90
        // is still expected in equal thirds.
        Assert.Equal(new float[] { 100, 0 }, car.TorqueSplit(new[] { true, false }, new float[] { 5, 5 }, 100));
        Assert.Equal(new float[] { 30, 30, 30 }, car.TorqueSplit(new[] { true, true, true }, new float[] { 0.5f, 100, -200 }, 90));
        // The 100 is shared 300 to 100, the other wheel's absolute rpm against this one's: 100 ×
        // 300 / 400 = 75 for the slower wheel and 25 for the faster one.
        float[] torques = car.TorqueSplit(new[] { true, true }, new float[] { 100, -300 }, 100);
        Assert.Equal(75, torques[0], 3);
        Assert.Equal(25, torques[1], 3);
    }

    [Fact]
    public void SlippingWheelLosesItsTorqueAndSmokes()
    {
        CarController car = MakeCar();
        Drive(car, 0, 1, 50, 0);
        // Only the rear left wheel jumps from 50 to 500 rpm while the others stay at 50. The
        // throttle is set again because the last step cleared it.
        car.axleInfos[1].leftWheel.collider.rpm = 500;
        Input.SetAxis("Vertical", 1);
        StandIn.Step();
        Assert.True(car.wheelSlip);
        Assert.Equal(0, car.axleInfos[1].leftWheel.collider.motorTorque);
        Assert.True(car.axleInfos[1].rightWheel.collider.motorTorque > 0);
        StandIn.Step();
        Assert.True(car.smoke.tyreSmoke.activeSelf);
    }

    [Fact]
    public void SteeringNarrowsWithSpeedDownToItsMinimum()
    {
        CarController car = MakeCar();
        Drive(car, 1, 0, 50, 10);
        Assert.Equal(24.706f, car.axleInfos[0].leftWheel.collider.steerAngle, 3);
        Drive(car, 1, 0, 50, 20);
        Assert.Equal(20, car.axleInfos[0].leftWheel.collider.steerAngle, 3);
    }

    [Fact]
    public void BrakingAgainstTheMotionLetsLockingWheelsGoUnlessAntiLockIsOff()
    {
        CarController car = MakeCar();
        WheelInfo left = car.axleInfos[0].leftWheel, right = car.axleInfos[0].rightWheel;
        // The car moves forward at 10 while the front left wheel keeps rpm 0 and the front right
        // turns at 30. With anti-lock on, the stopped wheel gets no brake torque and the turning
        // one gets 7500.
        right.collider.rpm = 30;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Input.SetAxis("Vertical", -1);
        StandIn.Step();
        Assert.True(car.brake);
        Assert.Equal(0, left.collider.brakeTorque);
        Assert.Equal(7500, right.collider.brakeTorque);
        car.abs = false;
        Input.SetAxis("Vertical", -1);
        StandIn.Step();
        Assert.Equal(7500, left.collider.brakeTorque);
        Assert.True(car.lights.brakeLights.activeSelf);
        // This step has no input because Step cleared the axes, so the right wheel's brake torque
        // drops back to 0.
        StandIn.Step();
        Assert.Equal(0, right.collider.brakeTorque);
    }

    [Fact]
    public void GearboxTakesReverseFromStillAndShiftsByRpm()
    {
        CarController car = MakeCar();
        Drive(car, 0, -1, 0, 0);
        Assert.Equal(0, car.transmission.gear);
        Assert.True(car.axleInfos[1].leftWheel.collider.motorTorque < 0);
        Drive(car, 0, 1, 0, 5);
        Assert.Equal(1, car.transmission.gear);
        // Two Drive calls, four frames, at 500 rpm come before the upshift is checked, and the
        // same again at 100 rpm for the downshift.
        Drive(car, 0, 1, 500, 20);
        Drive(car, 0, 1, 500, 20);
        Assert.Equal(2, car.transmission.gear);
        Drive(car, 0, 1, 100, 20);
        Drive(car, 0, 1, 100, 20);
        Assert.Equal(1, car.transmission.gear);
        Drive(car, 0, -1, 100, -20);
        Assert.Equal(0, car.transmission.gear);
    }

    /// <summary>
    /// Four trigger spheres of radius 0.5 go around the car and are parented to it: right at +2 x,
    /// left at -2 x, front at +3 z and back at -3 z.
    /// </summary>
    static ChangeToCar MakeChangeToCar(Player player, CarController car)
    {
        ChangeToCar change = Make<ChangeToCar>();
        change.Car = car.gameObject;
        change.Ganster = player.gameObject;
        change.ui = Blank(); change.uiCar = Blank(); change.CarCameraRig = Blank();
        change.partner1 = Blank("Partner1"); change.partner2 = Blank("Partner2");
        change.box = Blank(); change.HealthBar = Blank(); change.MobileSingleStickControl = Blank(); change.ObjectivUI = Blank();
        change.jump = Blank(); change.aim = Blank(); change.Fps = Blank(); change.JoyStick = Blank();
        change.MiniMap = Make<RectTransform>("MiniMap");
        Add<MapCanvasController>(change.MiniMap);
        change.point1 = Make<Transform>("Point1", new Vector3(5, 0, 5));
        change.point2 = Make<Transform>("Point2", new Vector3(6, 0, 5));
        Transform[] sides = new Transform[4];
        Vector3[] offsets = { new Vector3(2, 0, 0), new Vector3(-2, 0, 0), new Vector3(0, 0, 3), new Vector3(0, 0, -3) };
        for (int i = 0; i < 4; i++)
        {
            sides[i] = Make<CheckCarSide>("Side", car.transform.position + offsets[i]).transform;
            Sphere(sides[i], 0.5f).isTrigger = true;
            sides[i].SetParent(car.transform);
        }
        change.right = sides[0]; change.left = sides[1]; change.front = sides[2]; change.back = sides[3];
        change.level = Make<Level3>().transform;
        change.isLevelIncluded = true;
        return change;
    }

    [Fact]
    public void GettingInDrivesAndGettingOutLeavesAtTheFreeSide()
    {
        Player player = MakePlayer(new Vector3(20, 0, 0));
        CarController car = MakeCar();
        ChangeToCar change = MakeChangeToCar(player, car);
        change.isActionRound = true;
        change.isCar = true;
        car.enabled = false;
        // This first step runs Start on the new scripts before useCar is called.
        StandIn.Step();
        change.useCar();
        Assert.False(player.gameObject.activeSelf || change.partner1.activeSelf);
        Assert.True(change.uiCar.activeSelf && car.enabled && change.level.GetComponent<Level3>().isInCar);
        Assert.Equal(-90, change.MiniMap.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        StandIn.Step();
        change.useCar();
        Assert.True(player.gameObject.activeSelf && change.partner1.activeSelf);
        Assert.Equal(change.right.position, player.transform.position);
        Assert.False(car.enabled || change.level.GetComponent<Level3>().isInCar);
        Assert.Equal(-174, change.MiniMap.GetComponent<RectTransform>().anchoredPosition.y);
        change.setPertnersPos();
        Assert.Equal(change.point2.position, change.partner2.transform.position);
        // Each seat is a holder under the player with a child "P" 4 units ahead. setPartners is
        // expected to move partner1 onto "Partner1/P", found by path through Transform.Find.
        foreach (string seat in new[] { "Partner1", "Partner2" })
        {
            Transform holder = Make<Transform>(seat);
            holder.SetParent(player.transform);
            Make<Transform>("P", player.transform.position + new Vector3(0, 0, 4)).SetParent(holder);
        }
        change.setPartners();
        Assert.Equal(player.transform.Find("Partner1/P").position, change.partner1.transform.position);
        Assert.True(change.partner2.activeSelf);
    }

    [Fact]
    public void ExitSkipsBlockedSidesAndKeepsTheLastFreeOneWhenAllAre()
    {
        CarController car = MakeCar();
        ChangeToCar change = MakeChangeToCar(MakePlayer(new Vector3(20, 0, 0)), car);
        Transform[] walls = new Transform[4];
        Transform[] sides = { change.right, change.left, change.front, change.back };
        // Each wall's sphere sits on one side's trigger. After the Step, the exit moves on to the
        // next side in the order right, left, front, back.
        for (int i = 0; i < 3; i++)
        {
            walls[i] = Make<Rigidbody>("Wall", sides[i].position).transform;
            Sphere(walls[i], 0.5f);
            StandIn.Step();
            Assert.Equal(sides[i + 1].position, change.GetOutCarPosition);
        }
        // With the back blocked too, no side is free, and the exit stays at the back, the last
        // side found free.
        walls[3] = Make<Rigidbody>("Wall", change.back.position).transform;
        Sphere(walls[3], 0.5f);
        StandIn.Step();
        Assert.Equal(change.back.position, change.GetOutCarPosition);
        // Moving the first wall away ends its overlap, so the next Step sends OnTriggerExit and
        // frees the right side before ResetCarPose.
        walls[0].position = new Vector3(50, 0, 0);
        StandIn.Step();
        change.ResetCarPose();
        Assert.Equal(new Vector3(2, 0, 0), car.transform.position);
    }

    [Fact]
    public void HittingAPoliceCarFailsTheMissionAndStopsTime()
    {
        Car car = Make<Car>("Car1");
        Add<Rigidbody>(car);
        Sphere(car, 1.5f);
        Level4 level = Make<Level4>();
        level.MissionFaild = Make<Animator>().transform;
        car.levelObjectves = level.transform;
        Transform policeCar = Make<Transform>("PoliceCar", new Vector3(0, 0, 2.5f));
        Sphere(policeCar, 1.5f, "PoliceCar");
        StandIn.Step();
        Assert.True(Triggered(level.MissionFaild, "PauseFarword"));
        // Run(1.9f) is 95 frames at 0.02 s, and timeScale is still 1. Ten more frames bring it to
        // 0, so time stops between 1.9 and 2.1 s after the hit.
        StandIn.Run(1.9f);
        Assert.Equal(1, Time.timeScale);
        StandIn.Run(0.2f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OpeningCutSceneEndsWithThePlayerInTheCarAndTheBlockLifted()
    {
        Player player = MakePlayer(new Vector3(20, 0, 0));
        CarController car = MakeCar();
        car.enabled = false;
        ChangeToCar change = MakeChangeToCar(player, car);
        CutScene1 scene = Make<CutScene1>();
        scene.gangstar = Blank("Actor").transform;
        scene.kidnaped = Blank("Kidnaped").transform;
        scene.ChangeToCar = change.transform;
        scene.oGangstar = Blank(); scene.oUI = Blank(); scene.oKidnaped = Blank();
        scene.policeCar = Blank("PoliceCar").transform;
        scene.policeCarCam = Blank(); scene.policeSiren = Blank(); scene.policePursue = Blank();
        // These four objects start inactive, so the later asserts show the cut scene switching
        // them on.
        foreach (GameObject off in new[] { scene.policeCar.gameObject, scene.policeCarCam, scene.policeSiren, scene.policePursue }) off.SetActive(false);
        scene.speed = 0.1f;
        scene.policePursueSpeed = 0.2f;
        scene.CutSceneTime = 1;
        scene.car = car.transform;
        scene.scene1 = Make<Transform>("SceneCam", new Vector3(0, 0, -10));
        Block block = Make<Block>();
        block.player = player.gameObject;
        scene.block = block.transform;
        // The checks fall at 0.5, 2.1, 3.1 and 4.1 s. By then, in turn: the actor is past z 2 and
        // the camera faces +z; the police car and its camera are on; the siren is on; and the
        // scene, player and block are off while the UI, pursuit and car are on.
        StandIn.Run(0.5f);
        Assert.False(scene.oUI.activeSelf || scene.policeCar.gameObject.activeSelf);
        Assert.True(scene.gangstar.position.z > 2);
        Assert.Equal(1, scene.scene1.forward.z, 3);
        StandIn.Run(1.6f);
        Assert.True(scene.policeCar.gameObject.activeSelf && scene.policeCarCam.activeSelf);
        Assert.False(scene.policeSiren.activeSelf);
        StandIn.Run(1);
        Assert.True(scene.policeSiren.activeSelf && scene.policeCar.position.z > 0);
        Assert.True(block.gameObject.activeSelf);
        StandIn.Run(1);
        Assert.False(scene.gameObject.activeSelf || player.gameObject.activeSelf || block.gameObject.activeSelf);
        Assert.True(scene.oUI.activeSelf && scene.policePursue.activeSelf && car.enabled);
        Assert.Same(car.transform, change.MiniMap.GetComponent<MapCanvasController>().playerTransform);
    }
}
