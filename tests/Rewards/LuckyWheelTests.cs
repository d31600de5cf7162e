/*
 * Tests that the lucky wheel pays exactly one prize. A seven-tile wheel is built from bare
 * components, spun, and forced to stop at a known angle. The wallet must then hold only the prize
 * of the tile nearest the pointer. Each test starts on a fresh engine. BuildWheel assigns the
 * controller, tile parent, tile prefab and prize list, and SetUp lays out the tiles before
 * RotateWheel is called.
 */
using System.Linq;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Objects.LuckyWheel;
using Assets.Scripts.Windows.LuckyWheel;
using GameTests.Currency;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameTests.View;
using static GameTests.Cards.CardScene;

namespace GameTests.Rewards
{
    public class LuckyWheelTests
    {
        public LuckyWheelTests()
        {
            ViewHost.FreshEngine();
        }

        // Seven tiles, so that the sector angle is not a whole number of degrees.
        private static WheelControler BuildWheel()
        {
            var controller = new GameObject("LuckyWheel").AddComponent<LuckyWheelController>();
            // One plain white visual for each of the seven tiles.
            controller.Visuals = Enumerable.Range(0, 7).Select(i => new CurrencyVisual { BgColor = Color.white }).ToArray();
            var wheel = new GameObject("Wheel").AddComponent<WheelControler>();
            wheel.controller = controller;
            // The tile parent is a RectTransform child of the wheel and keeps its local placement.
            wheel.parent = (RectTransform)new GameObject("Tiles", typeof(RectTransform)).transform;
            wheel.parent.SetParent(wheel.transform, false);
            wheel.tilePrefab = Host.Prefab("Tile", go =>
            {
                go.AddComponent<RectTransform>();
                var tile = go.AddComponent<WheelTile>();
                tile.Background = go.AddComponent<Image>();
                tile.TextNumber = Child<Text>(go, "Number");
                var image = new GameObject("Currency");
                image.transform.SetParent(go.transform);
                tile.CurrencyImage = image.AddComponent<Image>();
            });
            // Seven prizes make each sector 360/7, about 51.43 degrees.
            wheel.tiles = new[]
            {
                new WheelTileInfo { reward = WheelCurrenci.coin, count = 100 },
                new WheelTileInfo { reward = WheelCurrenci.diamond, count = 5 },
                new WheelTileInfo { reward = WheelCurrenci.coin, count = 200 },
                new WheelTileInfo { reward = WheelCurrenci.brick, count = 3 },
                new WheelTileInfo { reward = WheelCurrenci.sheild, count = 2 },
                new WheelTileInfo { reward = WheelCurrenci.coin, count = 300 },
                new WheelTileInfo { reward = WheelCurrenci.diamond, count = 10 }
            };
            return wheel;
        }

        [Fact]
        public void TheWheelCreditsOnceThePrizeOfTheTileUnderThePointerWhereItStops()
        {
            var wallet = WalletTests.StartGame();
            var wheel = BuildWheel();
            wheel.SetUp();
            wheel.RotateWheel();
            // The physics plays the spin: the impulse turns the wheel, which stops 333 degrees round, near the end
            // of the last tile's sector.
            var body = wheel.GetComponent<Rigidbody2D>();
            // One frame of spinning at 400 degrees per second credits nothing, which shows that
            // spinning alone pays no prize.
            body.angularVelocity = 400f;
            Host.Frame();
            Assert.Equal(0, wallet.GetCurrency(CurrencyID.Coins));
            // The test sets the rotation directly and zeroes the angular velocity, then gives five
            // frames for the wheel to notice the stop and pay.
            wheel.transform.rotation = Quaternion.Euler(0f, 0f, 333f);
            body.angularVelocity = 0f;
            Host.Frames(5);

            // Mapping z through (z + 540) % 360 - 180 gives a signed angle from straight up. For
            // example, 350 becomes 170 - 180 = -10, which is 10 degrees away. The nearest tile is
            // the one under the pointer.
            WheelTile atPointer = wheel.fields.OrderBy(t => System.Math.Abs((t.transform.rotation.eulerAngles.z + 540f) % 360f - 180f)).First();
            // The last tile, worth 10 diamonds, sits under the pointer. Diamonds are exactly 10
            // and coins stay at 0, so one prize was paid once.
            Assert.Equal("10", atPointer.TextNumber.text);
            Assert.Equal(10, wallet.GetCurrency(CurrencyID.Diamonds));
            Assert.Equal(0, wallet.GetCurrency(CurrencyID.Coins));
            Assert.Empty(Host.Errors);
        }
    }
}
