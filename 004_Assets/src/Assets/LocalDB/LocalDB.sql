-- VELROVIK local database as SQL text: what the asset bundle localdb.unity3d carries as TextAsset "LocalDB".
-- Tables and columns are those the 004 code reads (LocalDBManager.GetQueryResult / SQLiteQuery.Get*);
-- the rows are a small consistent sample (ids that refer to other tables exist there). Times are "hh:mm:ss".
-- Conditions: condition1..3 / condition (ConditionChecker, any case) "lv>=1", lower case where rootview_EnabledContents matches it as a string; quest conditions (QuestConditionValidator) "Op(Function(args),value)".
-- Item lists (InventoryManager.GetUserStorageSlotList) "coin(100),resource(1,2)".

CREATE TABLE TextConvertor(textuid INTEGER PRIMARY KEY, English TEXT, Korean TEXT);
INSERT INTO TextConvertor(textuid, English) VALUES
(1,'Text'),
(14,'Coin'),(15,'Star'),(18,'Spend stars to finish now?'),(24,'Not enough coins. Buy more?'),(25,'Congratulations!'),(26,'Level {0}!'),(27,'You reached a new level.'),
(37,'Lv.{0}'),(38,'Not enough stars. Buy more?'),(39,'ON'),(40,'OFF'),(41,'The item bag is full.'),(42,'The deco storage is full.'),(43,'The tile storage is full.'),
(44,'Do you enjoy the game? Please rate it!'),(45,'This product was already bought.'),
(900,'Loading...'),(901,'Loading town...'),(902,'Loading inventory...'),(903,'Loading map...'),(904,'Loading houses...'),(905,'Loading factories...'),(906,'Loading treasures...'),(907,'Loading user info...'),(908,'Loading quests...'),
(909,'Visiting friend...'),(910,'Loading friend map...'),(911,'Loading friend houses...'),(912,'Almost done...'),(913,'Almost there...'),
(1013,'House'),(1014,'Factory'),(1015,'Deco'),(1016,'Tile'),(1021,'New dress'),(1024,'Master'),(1056,'Login failed.'),(1059,'Login failed. Please try again.'),
(1060,'Account linked.'),(1061,'Quit the game?'),(1064,'Level reward'),(1065,'Account unlinked.'),(1066,' Without a linked account your data may be lost.'),
(1067,'Link Facebook?'),(1068,'Unlink Facebook?'),(1069,'Link Google?'),(1070,'Unlink Google?'),(1071,'Really delete your account?'),(1073,'This account is already signed in elsewhere.'),(1076,'New costume'),
(1200,'Profile'),(1204,'Lv.'),(1209,'Nickname'),(1210,'Introduction'),(1211,'Town name'),(1212,'Enter a new nickname.'),(1213,'Write about yourself.'),(1214,'Enter a new town name.'),
(1215,'Female'),(1216,'Male'),(1217,'Cheerful'),(1218,'Calm'),(1224,'Character'),(1225,'Gender'),(1226,'Choose a gender.'),(1227,'Personality'),(1228,'Choose a personality.'),
(1229,'Nickname changed.'),(1230,'Town name changed.'),(1231,'Gender changed.'),(1232,'Personality changed.'),(1233,'Introduction changed.'),(1235,'The introduction is the same as before.'),
(1237,'Nickname'),(1238,'Town name'),(1239,'Say hello'),
(1306,'Purchase canceled.'),(1307,'Purchase failed.'),(1308,'Purchase complete.'),(1309,'Buy {0} stars?'),(1310,'Buy {0} coins?'),(1312,'Purchase complete.'),(1313,'Buy for {0}?'),
(1314,'{0:00}:{1:00}:{2:00} left'),(1315,'{0:0} days left'),(1512,'+{0} slots'),(1514,'Got {0} coins.'),(1515,'{0} coins'),(1517,'Sold'),(1518,'The bag has been expanded.'),
(1803,'Mandrakes'),(1804,'Illustrations'),(1807,'???'),(1900,'Give up this quest?'),(2008,'Upgrade conditions are not met.'),(2010,'Time {0}'),(2013,'Building changes'),(2014,'Map expands'),
(2017,'Town hall'),(2018,'Upgrade complete!'),(2108,'It cannot get any tastier.'),(2321,'The bag is full. Expand it?'),(2400,'Exploring'),(2418,'No item needed'),
(2420,'Start exploring?'),(2421,'Up to 3 explorations at a time.'),(2422,'Not enough mandrakes.'),(2423,'Not enough items.'),(2424,'Treasure hunt'),(2425,'Exploration is over!'),
(2521,'The merchant has left.'),(2603,'A gift has arrived.'),(2700,'Friends'),(2701,'Find friends'),(2702,'Requests'),(2703,'Rewards'),(2704,'Lv.{0}'),(2705,'{0} days ago'),(2706,'{0} hours ago'),
(2712,'Enter a nickname'),(2729,'{0} minutes ago'),(2731,'Friend request sent.'),(2732,'Add friend slots for {0} stars?'),(2733,'No more friend slots can be added.'),(2743,'Help sent.'),
(2760,'You are now friends.'),(2765,'Enter 2 to 8 characters.'),(2766,'That user''s friend list is full.'),(2767,'Your friend list is full.'),(2768,'You cannot remove this friend yet.'),(2770,'A friend request is already pending.'),(2771,'No more friend requests today.'),
(2901,'Shop'),(2902,'Treasure'),(2903,'Resource'),(2904,'Building'),(2905,'Shop'),(2906,'Resource'),(2907,'Treasure'),(2908,'Lv.{0} {1} opened'),(2909,'{0} joined your town!'),
(2910,'{0} in the shop'),(2911,'{0} can be placed'),(2912,'Town hall Lv.{0} opened'),(2913,'Tavern upgrade'),(2914,'Merchant upgrade'),
(3106,'Expand the bag?'),(3107,'The bag is at its largest.'),(3207,'Costume changed.'),(3208,'Nothing was changed.'),
(4008,'{0} times'),(4011,'Free'),(4012,'Again x{0}'),(4013,'Draw {0} times?'),(4014,'Ticket'),(4016,'Draw {0}?'),(4017,'for free'),(4018,'with a ticket'),(4019,'with coins'),(4020,'with a fixed ticket');
UPDATE TextConvertor SET Korean = English;

CREATE TABLE GameSettings(name TEXT PRIMARY KEY, value TEXT);
INSERT INTO GameSettings VALUES ('test','1'),('contents_version','1'),('ask_link','http://127.0.0.1/'),('beg_grade','0'),('free_star','0'),('point_star','0'),
('change_user_name_with_cash','10'),('change_town_name_with_cash','10'),('change_gender_with_cash','10'),('change_personality_with_cash','10'),
('firend_add_plus_count','5'),('firend_add_plus_with_cash','10'),('friend_list_limit_count','50'),('event_treasure_update_interval','60'),
('mail_action_update_interval','30'),('mail_background_update_interval','300'),('merchant_update_interval','60'),('shop_setimg_change_time','3'),
('dessert_normal_percent','100'),('dessert_rare_percent','50'),('resource_item_sell_now_time_per_cash','00:10:00');

CREATE TABLE Terms(version INTEGER, context TEXT);
INSERT INTO Terms VALUES (1,'Terms of service: play fair and have fun.');

CREATE TABLE User(id INTEGER, userid TEXT);

CREATE TABLE PlayerLevel(level INTEGER, exp INTEGER, level_up_reward_coin INTEGER, level_up_reward_cash INTEGER);
INSERT INTO PlayerLevel VALUES (1,0,0,0),(2,100,100,1),(3,300,200,2),(4,600,300,3),(5,1000,400,4),(6,1500,500,5),(7,2100,600,6);

CREATE TABLE TownHall(lv INTEGER, make_coin_time TEXT, make_coin_amount INTEGER, ani TEXT, mapsize TEXT, icon_class INTEGER, buildtime TEXT,
 upgrade_now_time_per_cash TEXT, type_price TEXT, price INTEGER, condition1 TEXT, condition2 TEXT, condition3 TEXT);
INSERT INTO TownHall VALUES (1,'00:10:00',100,'townhall_1','20x20',1,'00:00:00','00:01:00','coin',0,'LV>=1','LV>=1','LV>=1'),
(2,'00:08:00',200,'townhall_2','24x24',2,'00:30:00','00:01:00','coin',500,'LV>=2','LV>=1','LV>=1');

CREATE TABLE Mandrakes(uid INTEGER PRIMARY KEY, name TEXT, image TEXT, skinid TEXT, illustid TEXT);
INSERT INTO Mandrakes VALUES (1,'Mandy','mand_1','mand_1','illust_1'),(2,'Rosy','mand_2','mand_2','illust_2');

CREATE TABLE Houses(uid INTEGER PRIMARY KEY, name TEXT, description TEXT, mandrakeid INTEGER, mandrake_class INTEGER, mandrake_grade INTEGER, cost INTEGER,
 costtype_sell TEXT, cost_sell INTEGER, size TEXT, house_level_group_id INTEGER, max_level INTEGER, level_reward1 INTEGER, reward_item1 TEXT,
 eco_1_type INTEGER, eco_1_point INTEGER, eco_2_type INTEGER, eco_2_point INTEGER, eco_3_type INTEGER, eco_3_point INTEGER, eco_4_type INTEGER, eco_4_point INTEGER);
INSERT INTO Houses VALUES (1,'Mandy''s Field','A small field.',1,1,1,100,'coin',50,'2x2',1,2,2,'coin(100)',1,5,0,0,0,0,0,0),
(2,'Rosy''s Field','A rose field.',2,2,3,300,'cash',3,'2x2',1,2,2,'cash(5)',1,10,0,0,0,0,0,0);

CREATE TABLE HouseConstructing(uid INTEGER, lv INTEGER, ismaxlevel TEXT, respath TEXT);
INSERT INTO HouseConstructing VALUES (1,1,'Yes','house_1'),(2,1,'Yes','house_2');

CREATE TABLE HouseLevelTables(house_level_group_id INTEGER, level INTEGER, required_desirability INTEGER);
INSERT INTO HouseLevelTables VALUES (1,1,10),(1,2,30);

CREATE TABLE MandrakeLevelReward(uid INTEGER PRIMARY KEY, dress_level INTEGER, master_level INTEGER);
INSERT INTO MandrakeLevelReward VALUES (1,2,2),(2,2,2);

CREATE TABLE CostumeItems(type TEXT, image TEXT, name TEXT, skin TEXT, skinref TEXT, itemtype TEXT, house_id INTEGER, reward_level INTEGER);
INSERT INTO CostumeItems VALUES ('hair','1','Basic hair','hair_1','hair_1','basic',0,0),('face','1','Basic face','face_1','face_1','basic',0,0),
('dress','1','Basic dress','dress_1','dress_1','basic',0,0),
('hair','2','Sprout hair','hair_2','hair_2','reward',1,2),('hat','2','Rose hat','hat_2','hat_2','reward',2,2);

CREATE TABLE AvatarCombination(key TEXT, type TEXT, value TEXT);
INSERT INTO AvatarCombination VALUES ('skinlist','hair','1'),('skinlist','face','1'),('skinlist','dress','1'),
('personality','bright','Cheerful'),('personality','calm','Calm'),('animation','personal','happy'),('animation','personal','drag');

CREATE TABLE Mandrake_PlantBook(uid INTEGER PRIMARY KEY, houseid INTEGER, mandrakeid INTEGER, mand_name TEXT, mand_title TEXT, stand_cutin TEXT, stand_illust TEXT,
 artist TEXT, gender TEXT, birthday TEXT, kind TEXT, comment TEXT, description TEXT, personality TEXT);
INSERT INTO Mandrake_PlantBook VALUES (1,1,1,'Mandy','The sprout','cutin_1','illust_1','Velro','Female','3/1','Root','Hello!','Loves sunny days.','Cheerful'),
(2,2,2,'Rosy','The rose','cutin_2','illust_2','Velro','Female','5/5','Flower','Hi.','Likes quiet nights.','Calm');

CREATE TABLE Story_PlantBook(uid INTEGER PRIMARY KEY, uid_mandrake INTEGER, uid_house INTEGER, story TEXT, context TEXT);
INSERT INTO Story_PlantBook VALUES (1,2,2,'y','Rosy grew up beside the old well.');

CREATE TABLE Illust_PlantBook(uid INTEGER PRIMARY KEY, title TEXT, artist TEXT, filename TEXT);
INSERT INTO Illust_PlantBook VALUES (1,'Spring','Velro','illust_1'),(2,'Summer','Velro','illust_2'),(3,'Autumn','Velro','illust_3'),(4,'Winter','Velro','illust_4'),(5,'Town','Velro','illust_5');

CREATE TABLE Eco(uid INTEGER PRIMARY KEY, name TEXT, imgname TEXT, required_point INTEGER, is_enable TEXT);
INSERT INTO Eco VALUES (1,'Nature','eco_1',10,'y');

CREATE TABLE Resources(uid INTEGER PRIMARY KEY, name TEXT, description TEXT, sellprice INTEGER, selltime TEXT);
INSERT INTO Resources VALUES (1,'Wheat','Grows in the fields.',5,'00:05:00'),(2,'Bread','Baked from wheat.',20,'00:10:00');

CREATE TABLE FactoryResources(uid INTEGER PRIMARY KEY, rescount INTEGER, resource_1_uid INTEGER, resource_1_amount INTEGER,
 resource_2_uid INTEGER, resource_2_amount INTEGER, resource_3_uid INTEGER, resource_3_amount INTEGER);
INSERT INTO FactoryResources VALUES (1,0,0,0,0,0,0,0),(2,1,1,2,0,0,0,0);

CREATE TABLE Factories(uid INTEGER PRIMARY KEY, name TEXT, costtype TEXT, cost INTEGER, sellprice INTEGER, product_1_uid INTEGER, product_2_uid INTEGER, product_3_uid INTEGER,
 product_4_uid INTEGER, product_5_uid INTEGER, product_6_uid INTEGER, product_7_uid INTEGER, product_8_uid INTEGER);
INSERT INTO Factories VALUES (1,'Bakery','coin',200,100,1,2,0,0,0,0,0,0);

CREATE TABLE BasicFactories(uid INTEGER PRIMARY KEY, name TEXT);
INSERT INTO BasicFactories VALUES (1,'Mine'),(2,'Lumber mill'),(3,'Well'),(4,'Farm');

CREATE TABLE BasicFactoriesConstructing(basic_factory_id INTEGER, lv INTEGER, name TEXT, condition TEXT);
INSERT INTO BasicFactoriesConstructing VALUES (1,1,'Mine','lv>=1'),(2,1,'Lumber mill','lv>=3'),(3,1,'Well','lv>=5'),(4,1,'Farm','lv>=7');

CREATE TABLE BagExpansionCost(level INTEGER PRIMARY KEY, currentslot INTEGER, cost INTEGER);
INSERT INTO BagExpansionCost VALUES (1,20,0),(2,30,10);

CREATE TABLE ConsumableItem(uid INTEGER PRIMARY KEY, name TEXT, image TEXT, enable_mand_id INTEGER, reward_1 TEXT);
INSERT INTO ConsumableItem VALUES (1,'Gacha ticket','ticket_ticket01',NULL,'HouseCard1'),(2,'Dessert','exp_dessert01',0,'HouseExp,50');

CREATE TABLE TileSets(uid INTEGER PRIMARY KEY, name TEXT, ani TEXT, condition1 TEXT, condition2 TEXT, condition3 TEXT);
INSERT INTO TileSets VALUES (1,'Stone road','1_1','lv>=1','lv>=1','lv>=1');

CREATE TABLE Tiles(uid INTEGER PRIMARY KEY, setid INTEGER, name TEXT, ani TEXT, cost INTEGER, costtype TEXT, cost_sell INTEGER, costtype_sell TEXT,
 size TEXT, walkable TEXT, eco_type INTEGER, eco_point INTEGER);
INSERT INTO Tiles VALUES (0,0,'Ground','0_0',0,'coin',0,'coin','1x1','Y',0,0),(1,1,'Stone road A','1_1',10,'coin',5,'coin','1x1','Y',1,1),
(2,1,'Stone road B','1_2',10,'coin',5,'coin','1x1','Y',1,1);

CREATE TABLE DecoSets(uid INTEGER PRIMARY KEY, name TEXT, condition1 TEXT, condition2 TEXT, condition3 TEXT);
INSERT INTO DecoSets VALUES (1,'Garden','LV>=1','LV>=1','LV>=1');

CREATE TABLE Decos(uid INTEGER PRIMARY KEY, setid INTEGER, name TEXT, ani TEXT, cost INTEGER, costtype TEXT, cost_sell INTEGER, costtype_sell TEXT,
 limitcount INTEGER, size TEXT, condition1 TEXT, condition2 TEXT, condition3 TEXT);
INSERT INTO Decos VALUES (1,1,'Flower pot','1_1',20,'coin',10,'coin',NULL,'1x1','LV>=1','LV>=1','LV>=1');

CREATE TABLE ThemeSets(uid INTEGER PRIMARY KEY, name TEXT);
INSERT INTO ThemeSets VALUES (1,'Spring garden');

CREATE TABLE EnabledContentsList(tablename TEXT, selectfilter TEXT, conditioncount INTEGER, columnformat TEXT, description TEXT);
INSERT INTO EnabledContentsList VALUES ('BasicFactoriesConstructing','lv=1',1,'condition','A new building can be built.'),
('TileSets','1=1',3,'condition{0}','New tiles in the shop.');

CREATE TABLE QuestList(uid INTEGER PRIMARY KEY, uid_mandrake INTEGER, uid_house INTEGER, title TEXT, message TEXT, forced TEXT, cash_instant INTEGER, immediately_complete TEXT,
 prerequisite_quest_list TEXT, condition_accept_1 TEXT, condition_accept_2 TEXT, condition_accept_3 TEXT, condition_accept_4 TEXT,
 condition_complete_1 TEXT, condition_complete_2 TEXT, condition_complete_3 TEXT, condition_complete_4 TEXT,
 reward_item TEXT, reward_exp INTEGER, reward_coin INTEGER, reward_desirability INTEGER, scenekey TEXT, scenekey_complete TEXT);
INSERT INTO QuestList VALUES (1,1,1,'First coins','Save up some coins.','Yes',5,'Yes',NULL,'GreaterEqualThan(Lv(),1)',NULL,NULL,NULL,
 'GreaterEqualThan(Coin(),100)',NULL,NULL,NULL,'coin(50)',10,50,1,NULL,NULL),
(2,1,NULL,'Wheat for Mandy','Bring two wheat.','No',5,'No','1','GreaterEqualThan(Lv(),1)',NULL,NULL,NULL,
 'GreaterEqualThan(Resource(1),2)',NULL,NULL,NULL,'resource(2,1)',10,0,1,NULL,NULL);

CREATE TABLE QuestConditionIconInfo(functionname TEXT PRIMARY KEY, spritename TEXT, description TEXT, ignore_when_update INTEGER);
INSERT INTO QuestConditionIconInfo VALUES ('Lv','icon_level','Reach level $RefVal',1),('Coin','icon_coin','Have $RefVal coins',1),('Resource','icon_resource','Bring $RefVal $ResName',0);

CREATE TABLE RewardIconInfo(functionname TEXT PRIMARY KEY, spritename TEXT);
INSERT INTO RewardIconInfo VALUES ('coin','icon_coin'),('cash','icon_star'),('resource','icon_resource');

CREATE TABLE SuddenEvent(uid INTEGER PRIMARY KEY, uid_house INTEGER, prerequisite_quest_list TEXT, condition_accept_1 TEXT, condition_accept_2 TEXT,
 condition_accept_3 TEXT, condition_accept_4 TEXT, scenekey TEXT);
INSERT INTO SuddenEvent VALUES (1,1,NULL,'GreaterEqualThan(Lv(),1)',NULL,NULL,NULL,'1,1,0');

-- Dialog_String{group}: lines of a story dialogue (rootview_Dialog, view_Choice); select_goto = "group,key,uid"
CREATE TABLE Dialog_String1(key INTEGER, uid INTEGER, select_text TEXT, text TEXT, select_goto TEXT);
INSERT INTO Dialog_String1 VALUES (1,0,'N','Welcome to town, {username}!',NULL),(1,1,'Y','Show me the costumes.','1,2,0'),(2,0,'N','Pick any costume you like.',NULL);

CREATE TABLE MandTalkBoxDialogue(mand_id INTEGER, level INTEGER, dialogue TEXT, animation TEXT);
INSERT INTO MandTalkBoxDialogue VALUES (1,1,'What a nice day!','happy'),(2,1,'Hello, {username}.','happy');

CREATE TABLE FriendHelpDialogue(mand_id INTEGER, dialogue TEXT);
INSERT INTO FriendHelpDialogue VALUES (1,'Thanks for the help!'),(2,'You are kind.');

CREATE TABLE Npcs(uid INTEGER PRIMARY KEY, name TEXT, greeting_1 TEXT, greeting_2 TEXT, greeting_3 TEXT, char_img TEXT, dialog_list TEXT);
INSERT INTO Npcs VALUES (1,'Kon','Welcome to the tavern!','Looking for treasure?','Rest a while.','npc_kon','1,1,0'),
(3,'Dress','Want a new look?','Try this on!','Lovely!','npc_dress','1,2,0');

CREATE TABLE Worker(uid INTEGER PRIMARY KEY, name TEXT, description TEXT, condition1 TEXT, condition2 TEXT, condition3 TEXT);
INSERT INTO Worker VALUES (1,'Helper','Works in the fields.','LV>=1','LV>=1','LV>=1');

CREATE TABLE Treasures(uid INTEGER PRIMARY KEY, name TEXT, description TEXT, img TEXT, bgimg TEXT, is_enable TEXT, condition_level INTEGER, mand_count INTEGER,
 cost_type TEXT, cost INTEGER, pay_item_uid INTEGER, pay_item_count INTEGER, explore_time TEXT, explore_now_time_per_cash TEXT);
INSERT INTO Treasures VALUES (1,'Old well','Something shines at the bottom.','treasure_1','treasure_bg_1','y',1,1,'coin',50,1,1,'00:10:00','00:01:00');

CREATE TABLE TreasureHallGrade(lv INTEGER PRIMARY KEY, ani TEXT, type_price TEXT, price INTEGER, buildtime TEXT);
INSERT INTO TreasureHallGrade VALUES (1,'tavern_1','coin',0,'00:00:00'),(2,'tavern_2','coin',300,'00:20:00');

CREATE TABLE MerchantWandererHouse(lv INTEGER PRIMARY KEY, ani TEXT);
INSERT INTO MerchantWandererHouse VALUES (1,'merchant_1');

CREATE TABLE MerchantWandererQuestList(uid INTEGER PRIMARY KEY, message TEXT, rescount INTEGER, resource_1_uid INTEGER, resource_1_amount INTEGER,
 resource_2_uid INTEGER, resource_2_amount INTEGER, resource_3_uid INTEGER, resource_3_amount INTEGER, resource_4_uid INTEGER, resource_4_amount INTEGER, reward_item TEXT);
INSERT INTO MerchantWandererQuestList VALUES (1,'I need bread for my trip.',1,2,2,0,0,0,0,0,0,'coin(100)');

CREATE TABLE VfxList(filename TEXT, type TEXT, position TEXT, time TEXT);
INSERT INTO VfxList VALUES ('vfx_levelup','user_levelup','ui','2'),('vfx_purchase','building_purchase','local','1');

CREATE TABLE HouseGachaShop(uid INTEGER PRIMARY KEY, random_table_group_id INTEGER, gacha_name TEXT, gacha_desc TEXT, sprite_number INTEGER, is_enable_store TEXT,
 free_cooldown_slot INTEGER, gacha_ticket_id INTEGER, fixed_gacha_ticket_id INTEGER, single_enable TEXT, single_cost_type TEXT, single_cost_amount INTEGER,
 multi_enable TEXT, multi_cost_type TEXT, multi_cost_amount INTEGER, multi_count INTEGER);
INSERT INTO HouseGachaShop VALUES (1,1,'Mandrake seeds','Grow a new mandrake.',1,'y',1,1,0,'y','coin',100,'y','cash',10,5);

CREATE TABLE HouseGachaRandomTable(random_table_group_id INTEGER, house_id INTEGER);
INSERT INTO HouseGachaRandomTable VALUES (1,1),(1,2);

CREATE TABLE CashShop_NormalType(uid INTEGER PRIMARY KEY, tab_type TEXT, name TEXT, "desc" TEXT, sprite_name TEXT, thumb_name TEXT, cost_type TEXT, cost_amount INTEGER,
 android_price TEXT, reward_currency_type TEXT, reward_currency_amount INTEGER, reward_item TEXT, is_enable TEXT, is_event TEXT, is_unlimited_buy TEXT, push TEXT);
INSERT INTO CashShop_NormalType VALUES (1,'cash','Star pouch','A few stars.','shop_star_1','','realmoney',1,'$0.99','cash',10,'','Y','N','Y','N'),
(2,'coin','Coin bag','Some coins.','shop_coin_1','','cash',5,'','coin',500,'','Y','N','Y','N');

CREATE TABLE CashShop_RecordType(uid INTEGER PRIMARY KEY, tab_type TEXT, name TEXT, "desc" TEXT, sprite_name TEXT, thumb_name TEXT, cost_type TEXT, cost_amount INTEGER,
 android_price TEXT, reward_currency_type TEXT, reward_currency_amount INTEGER, reward_item TEXT, is_enable TEXT, is_event TEXT, is_unlimited_buy TEXT, push TEXT);
INSERT INTO CashShop_RecordType VALUES (1,'cash','First purchase','Double stars once.','shop_first_1','','realmoney',1,'$0.99','cash',20,'coin(500)','Y','N','N','N');

CREATE TABLE CashShop_InAppProducts_Google(cash_shop_product_uid INTEGER, cash_shop_product_table_type TEXT, iap_id TEXT);
INSERT INTO CashShop_InAppProducts_Google VALUES (1,'NORMAL','velrovik.star.10'),(3,'RECORD','velrovik.pack.starter'),(1,'RECORD','velrovik.first.20');
INSERT OR IGNORE INTO Mandrakes VALUES (0,'Owl','mand_0','mand_0','illust_0');

-- T#45 is what a purchase without enough stars (5100) shows; T#1309 / T#1310 confirm a coin / star amount
INSERT OR REPLACE INTO TextConvertor VALUES (45,'Not enough stars.','Not enough stars.'),(1309,'Buy? ({0} coins)','Buy? ({0} coins)'),
(1310,'Buy? ({0} stars)','Buy? ({0} stars)');
-- limited products bought with coins or stars (their banners in the resource server's Event folder)
INSERT INTO CashShop_NormalType VALUES (4,'event','Star crate','Stars for coins.','event_4','event_thumb_4','coin',300,'','cash',5,'','Y','Y','N','Y'),
(5,'event','Coin chest','Coins for stars.','event_5','event_thumb_5','cash',5,'','coin',800,'','Y','N','Y','N');
-- glasses 0 is the basic "no glasses" (the costume slots look it up), and a second basic hair to try on
INSERT INTO CostumeItems VALUES ('glasses','0','No glasses','','','basic',0,0),('hair','3','Leaf hair','hair_3','hair_3','basic',0,0);

INSERT INTO QuestList VALUES (3,2,NULL,'Bread for Rosy','Bring a loaf of bread.','No',3,'Yes',NULL,'GreaterEqualThan(Lv(),1)',NULL,NULL,NULL,
 'GreaterEqualThan(Resource(2),1)',NULL,NULL,NULL,NULL,5,20,0,NULL,NULL);
INSERT INTO VfxList VALUES ('vfx_quest','quest_complete','ui','1'),('vfx_desire','desire_complete','local','1');
INSERT INTO QuestList VALUES (4,2,NULL,'A toast for Rosy','Reach level 1.','No',3,'No',NULL,'GreaterEqualThan(Lv(),1)',NULL,NULL,NULL,
 'GreaterEqualThan(Lv(),1)',NULL,NULL,NULL,NULL,20,10,0,NULL,'1,3,0');
INSERT INTO Dialog_String1 VALUES (3,0,'N','Cheers, {username}!',NULL);
INSERT INTO TileSets VALUES (2,'Brick road','2_1','lv>=3','lv>=1','lv>=1');
INSERT INTO DecoSets VALUES (2,'Fountains','LV>=1','LV>=1','LV>=1');
INSERT INTO Decos VALUES (2,2,'Fountain','1_2',500,'coin',250,'coin',NULL,'1x1','LV>=1','LV>=1','LV>=1');
INSERT INTO Tiles VALUES (3,2,'Brick road A','2_1',30,'coin',15,'coin','1x1','Y',1,1);
INSERT INTO GameSettings VALUES ('build_now_time_per_cash','00:10:00');
-- the real-money event product is bought once (View_CashEventSection: CashShop_RecordType and its RECORD in-app product)
INSERT INTO CashShop_RecordType VALUES (3,'event','Starter pack','Stars and coins.','event_1','event_thumb_1','realmoney',1,'$1.99','cash',20,'coin(1000)','Y','Y','N','Y');
