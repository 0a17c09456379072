using System.Collections.Generic;
using System.Linq;
using Assets.Comm.Scripts;
using Assets.House.Scripts.App.Module.WindowsTmp.Bean;
using Assets.Scripts.App.Core;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The window template library and the texture library a dealer's login caches,
    /// read the way the plane attribute panel and CustomTextureListView read them, against the
    /// backend stand-in. (The colour library is in ShellLoginTests.)
    /// </summary>
    public class ShellLibraryTests
    {
        [Fact]
        public void WindowTemplatesAreListedByVertexCountAndOneIsRemoved()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    WindowTemplate four, five;
                    lock (server.Store.Sync)
                    {
                        string now = server.Store.Now();
                        four = new WindowTemplate { id = server.Store.NewId(), name = "name", content = "win-four", vertexes_count = 4, owner_type = "distributor", owner_id = 11, created_at = now, updated_at = now };
                        five = new WindowTemplate { id = server.Store.NewId(), name = "name", content = "win-five", vertexes_count = 5, owner_type = "distributor", owner_id = 11, created_at = now, updated_at = now };
                        var other = new WindowTemplate { id = server.Store.NewId(), name = "name", content = "win-other", vertexes_count = 4, owner_type = "distributor", owner_id = 12, created_at = now, updated_at = now };
                        server.Store.Windows.AddRange(new[] { four, five, other });
                    }
                    // A window kept in this session, not yet uploaded.
                    SunHouseHelper.WindowsDic[4] = new List<string> { "win-local" };

                    // The login caches them; the plane attribute panel asks for its face's vertex count.
                    TestHost.StartAsDealer(server, "shell-windows-");
                    TestHost.RunUntil(() => App.Data.WindowsTmpData.GetListByVertexCount(5).Count == 1);
                    List<WindowsTmpBean> quads = App.Data.WindowsTmpData.GetListByVertexCount(4);
                    Assert.Equal(new[] { "win-four", "win-local" }, quads.Select(b => b.Name).ToArray());
                    Assert.Equal(new[] { true, false }, quads.Select(b => b.FromNet).ToArray());
                    Assert.Equal(four.id.ToString(), quads[0].ID);
                    Assert.Empty(App.Data.WindowsTmpData.GetListByVertexCount(3));

                    // WindowsList's delete, once confirmed: the server's template goes, and so does the local one.
                    App.Data.WindowsTmpData.Remove(quads[0]);
                    App.Data.WindowsTmpData.Remove(quads[1]);
                    TestHost.RunUntil(() => { lock (server.Store.Sync) { return !server.Store.Windows.Contains(four); } });
                    Assert.Empty(App.Data.WindowsTmpData.GetListByVertexCount(4));
                    Assert.Contains(five, server.Store.Windows);
                }
                finally
                {
                    SunHouseHelper.WindowsDic.Clear();
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void TextureLibrariesPageInTheOfficialAndTheDealersPictures()
        {
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    TestHost.StartAsDealer(server, "shell-textures-");
                    List<string> official, own, ownUrls;
                    lock (server.Store.Sync)
                    {
                        official = server.Store.Pictures.Where(p => p.owner_type == "official").Select(p => p.name).ToList();
                        own = server.Store.Pictures.Where(p => p.owner_type == "distributor" && p.owner_id == 11).Select(p => p.name).ToList();
                        ownUrls = server.Store.Pictures.Where(p => p.owner_type == "distributor" && p.owner_id == 11).Select(p => p.content).ToList();
                    }
                    // More than one page (15 a page) of official pictures.
                    Assert.True(official.Count > 15);

                    // The login caches them: the first page of each, then the next.
                    var textures = App.Data.CustomTextureData;
                    TestHost.RunUntil(() => textures.OfficialTextureInfo.Data.Count == official.Count && textures.SelfTextureInfo.Data.Count == own.Count);

                    // The texture list shows the official library, and the dealer's own on the second tab.
                    CustomTextureListView view = UIManager<CustomTextureListView>.ShowView();
                    var list = (Design.UICustomTextureListView)view.GetInnerView();
                    Assert.Equal(official.Count, list._customTextureList.numItems);
                    // Picking the second entry of the combo box (setting the index alone raises no event).
                    list._typeBox.selectedIndex = 1;
                    list._typeBox.onChanged.Call();
                    Assert.Equal(own.Count, list._customTextureList.numItems);
                    Assert.Equal(own, textures.SelfTextureInfo.Data.Select(b => b.Name).ToList());
                    Assert.Equal(official.OrderBy(n => n), textures.OfficialTextureInfo.Data.Select(b => b.Name).OrderBy(n => n));
                    Assert.Equal(ownUrls, textures.SelfTextureInfo.Data.Select(b => b.GetUrl()).ToList());
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }
    }
}
