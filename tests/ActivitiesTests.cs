// The activities: stickers, the colouring page's save, the album's pages and the closet.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ActivitiesTests : GameTest
{
    [Fact]
    public void StickerFollowsThePointerUntilReleased()
    {
        Open("Activities");
        // Pressing the star button spawns a sticker under StickerFolder, drawn at depth 3 while it
        // is held.
        Run("press StickerStar");
        Sticker sticker = Get<Sticker>("Sticker");
        Assert.Equal(Find("StickerFolder").transform, sticker.transform.parent);
        Assert.Equal(3, sticker.sprite.depth);
        Run("mouse 300 500");
        // Screen point (300,500) lands at world (-212,116), an offset of (-512,-384). The later
        // drop at (400,400), which gives (-112,16), shows the same offset.
        Assert.Equal(new Vector3(-212, 116, 0), sticker.transform.position);
        // After the release the sticker no longer follows the pointer.
        Run("up", "mouse 400 500");
        Assert.Equal(new Vector3(-212, 116, 0), sticker.transform.position);
        // Pressing the placed sticker picks it up again. Once released it drops to depth 2, and
        // because it still tests true it has not been destroyed.
        Run("press Sticker", "mouse 400 400", "up", "mouse 500 500");
        Assert.Equal(new Vector3(-112, 16, 0), sticker.transform.position);
        Assert.Equal(2, sticker.sprite.depth);
        Assert.True(sticker);
    }

    [Fact]
    public void StickersDroppedBeyond225FromTheFolderAreRemoved()
    {
        Open("Activities");
        Run("press StickerStar", "mouse 466 738", "up", "press StickerHeart", "mouse 468 500", "up",
            "press StickerHeart", "mouse 300 288", "up", "tap StickerStar");
        // Of the four stickers made, only one remains, at (224,224) in the folder's space. That is
        // about 317 from the folder in a straight line, so the 225 limit is kept per axis and not
        // as a radius.
        Assert.Equal(new[] { new Vector3(224, 224, 0) }, Host.Objects.Where(o => o.name == "Sticker").Select(o => o.transform.localPosition));
    }

    [Fact]
    public void SavingTheColouringPageWritesAPng()
    {
        Open("Activities");
        // The tap disables the button's collider at once, and the PNG appears only after a tenth
        // of a second.
        Run("tap SaveButton");
        Assert.False(Get<BoxCollider>("SaveButton").enabled);
        Assert.Empty(Directory.GetFiles(saveFolder, "*.png"));
        Run("wait 0.1");
        string file = Directory.GetFiles(saveFolder, "Coloriage_*.png").Single();
        byte[] png = File.ReadAllBytes(file);
        Assert.Equal(png, File.ReadAllBytes(Path.Combine(saveFolder, "Gallery", Path.GetFileName(file))));
        // The first four bytes are the PNG signature. The bytes at 16 and 20 come after the 8-byte
        // signature and the IHDR chunk's length and type, and they hold a width of 410 and a
        // height of 250, both big-endian.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.Equal(410, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(250, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        Run("wait 1");
        Assert.True(Get<BoxCollider>("SaveButton").enabled);
    }

    [Fact]
    public void AlbumPagesFollowArrowsAndBullets()
    {
        Open("Activities");
        // On page 1 the left arrow is off. The right arrow moves one page, and a bullet jumps
        // straight to its page.
        Run("wait 0.1");
        UISprite left = Get<UISprite>("ArrowLeft"), right = Get<UISprite>("ArrowRight");
        Assert.False(left.enabled);
        Assert.True(right.enabled && Find("Page1Photo").activeSelf);
        Run("tap ArrowRight");
        Assert.True(left.enabled && right.enabled && Find("Page2Photo").activeSelf);
        Assert.False(Find("Page1Photo").activeSelf);
        Run("tap Bullet3", "wait 0.1");
        Assert.False(right.enabled || Find("Page2Photo").activeSelf);
        Assert.True(Find("Page3Photo").activeSelf);
        Assert.Equal(-800f, Find("AlbumPanel").transform.localPosition.x);
        Assert.Equal("Bullet3On", Get<UISprite>("Bullet3").spriteName);
        Run("tap ArrowLeft", "tap ArrowLeft");
        Assert.False(left.enabled);
        Assert.True(Find("Page1Photo").activeSelf);
    }

    [Fact]
    public void ClosetOpensFromItsButtonAndTheAKey()
    {
        Open("Activities");
        Run("tap ClosetButton");
        // Each opening, from the button or from the key, appends one Opens trigger, so the list
        // grows to two entries.
        Assert.Equal(new[] { "Opens" }, Get<Animator>("ClosetDoor").triggers);
        Run("key A");
        Assert.Equal(new[] { "Opens", "Opens" }, Get<Animator>("ClosetDoor").triggers);
    }
}
